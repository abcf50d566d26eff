/*
 * A cost that can be paid only while the owning player of the target holds at least one card in
 * hand.
 */
using System.Collections.Generic;
using offlinePlay.offlineContext;
using offlinePlay.offlineActions;
using zen.attributes;

namespace zen.src.match.offlinePlay.actions {
    public class HasCardsInHand : CostAction {

        public override bool CanBePaid(OfflineContext context) {
            return !((context.Target.OwningPlayer as LotusOfflinePlayer).Hand.Children.IsEmpty());
        }

        /// <summary>
        /// Paying the cost does nothing, because the check itself is the whole cost.
        /// </summary>
        public override IEnumerable<OfflineAction> execute() {
            yield break;
        }
    }
}
