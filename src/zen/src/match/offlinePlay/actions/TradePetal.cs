/*
 * Yields two moves in order for the owning player: first one into the deck with argument -1, then
 * one entity picked from the deck into the hand with argument 0.
 */
using System.Collections.Generic;
using offlinePlay.offlineActions;
using offlinePlay.offlineContext;
using zen.enums;
using zen.attributes;
using offlinePlay.offlinePlay.offlineActions;

namespace zen.src.match.offlinePlay.actions
{
    public class TradePetal : OfflineAction
    {
        public TradePetal()
        {
        }

        public override IEnumerable<OfflineAction> execute()
        {
            LotusOfflinePlayer player = context.Source.OwningPlayer as LotusOfflinePlayer;
            yield return new Move(player.Deck, -1);
            yield return new Move(player.Hand, 0).Targeting(new SingleFrom(player.Deck));
        }
    }
}
