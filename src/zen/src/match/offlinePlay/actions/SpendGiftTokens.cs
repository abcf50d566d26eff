/*
 * A cost that deducts the given number of gift tokens by yielding an attribute change of -number.
 * CanBePaid checks that the paying source's owning player holds at least that many.
 */
using System.Collections.Generic;
using solnerex.core.match;
using offlinePlay.offlineActions;
using offlinePlay.offlineContext;
using offlinePlay.offlineEntities;
using offlinePlay.offlinePlay.offlineActions;
using zen.attributes;

namespace zen.src.match.offlinePlay.actions
{
    public class SpendGiftTokens : CostAction
    {
        int number;

        public SpendGiftTokens(int number)
        {
            this.number = number;
        }

        public override IEnumerable<OfflineAction> execute()
        {
            yield return new ModifyAttribute(ZenAttributes.GiftTokens, -number);
        }

        public override bool CanBePaid(OfflineContext payContext)
        {
            // Uses >=, so an exact balance pays: with 3 tokens, a cost of 3 passes and a cost of 4
            // fails.
            return payContext.Source.OwningPlayer.GetAttributeValue(ZenAttributes.GiftTokens, 0) >= number;
        }
    }
}
