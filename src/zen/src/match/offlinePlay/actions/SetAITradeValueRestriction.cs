/*
 * Adds the given integers to the trade value restrictions of the source's owning player when that
 * player is an offline AI player, and removes them on undo. For any other player, both steps do
 * nothing.
 */
using System.Collections.Generic;
using offlinePlay.offlineActions;
using offlinePlay.offlineContext;

namespace zen.src.match.offlinePlay.actions
{
    public class SetAITradeValueRestriction : OfflineAction
    {
        private int[] values;

        public SetAITradeValueRestriction(params int[] values)
        {
            this.values = values;
        }

        public override IEnumerable<OfflineAction> execute()
        {
            var player = context.Source.OwningPlayer as LotusOfflineAIPlayer;
            if (player != null)
            {
                player.TradeValueRestrictions.AddRange(values);
            }
            yield break;
        }

        protected override IEnumerable<OfflineAction> undo(OfflineContext context)
        {
            var player = context.Source.OwningPlayer as LotusOfflineAIPlayer;
            if (player != null)
            {
                // For values {3, 5}, execute appends 3 and 5, and undo calls Remove once for 3 and
                // once for 5.
                foreach (int value in values)
                {
                    player.TradeValueRestrictions.Remove(value);
                }
            }
            yield break;
        }
    }
}
