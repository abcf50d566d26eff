/*
 * A cost that takes one action point from the source's owning player. It counts as payable only
 * while that player holds more than zero points.
 */
using System.Collections.Generic;
using offlinePlay.offlineActions;
using offlinePlay.offlineContext;
using offlinePlay.offlineEntities;
using zen.attributes;
using offlinePlay.offlinePlay.offlineActions;

namespace zen.src.match.offlinePlay.actions
{
    public class SpendActionPoint : CostAction
    {
        public SpendActionPoint() : base() 
        {
        }

        public override bool CanBePaid(OfflineContext context)
        {
            return context.Source.OwningPlayer.GetAttributeValue<int>(LotusAttributes.ActionPoints, 0) > 0;
        }

        public override IEnumerable<OfflineAction> execute()
        {
            // Yields a -1 attribute change instead of editing the value here. For a player with 2
            // points, this leaves 1.
            yield return new ModifyAttribute(LotusAttributes.ActionPoints, -1).Targeting(context.Source.OwningPlayer);
        }
    }
}
