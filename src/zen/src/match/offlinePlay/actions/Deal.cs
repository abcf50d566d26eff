/*
 * Deals HAND_SIZE rounds, giving each player one random deck tile per round. Each tile is yielded
 * as a move to the player's root, then a move into the hand rack spot whose SlotPosition equals
 * the round index, then a log entry. Deck and rack spots are re-read at the start of every round.
 */
using System.Collections.Generic;
using UnityEngine;
using offlinePlay.offlineActions;
using offlinePlay.offlineEntities;
using zen.attributes;
using zen.enums;
using constants = zen.constants.Constants;
using solnerex.core.match;

namespace zen.src.match.offlinePlay.actions
{
    public class Deal : OfflineAction
    {
        public Deal() {}

        public override IEnumerable<OfflineAction> execute()
        {
            var players = Match.Entities.GetEntitiesByArchetype(ZenArchetypes.Player);
            for (int i = 0; i < constants.HAND_SIZE; i++)
            {
                var deck = Match.Entities.GetEntitiesByArchetype(ZenArchetypes.DeckTile);
                var handSpace = Match.Entities.GetEntitiesByArchetype(ZenArchetypes.PlayerHandRackSpot);

                foreach (var player in players)
                {
                    // The -10 default means a spot without a SlotPosition never matches a round
                    // index, which starts at 0.
                    var slot = handSpace.Find((entity) => entity.OwningPlayer == player && entity.GetAttributeValue<int?>(ZenAttributes.SlotPosition, -10) == i);

                    var movableTile = deck.RandomElement();
                    // When the deck list has no tile to give, this player is skipped for the
                    // round.
                    if (movableTile == null) continue;
                    // Removing the tile keeps it from going to a second player in the same round.
                    deck.Remove(movableTile);
                    Debug.Log(movableTile.GetType());

                    // move tile to hand
                    yield return new MoveOffline(movableTile, player.ID, DestinationState.ROOT, false, false, attributePadding: (attr) => { attr.Set(ZenAttributes.Playable, true); });
                    // The first move sets Playable to true; this one sets it from i < 6.
                    yield return new MoveOffline(movableTile, slot.ID, DestinationState.DECK, false, true, attributePadding: (attr) => { attr.Set(ZenAttributes.Playable, i < 6); });
                    yield return new LogAction(
            "Zen.txt_Log_Deal_Dealt", player, movableTile, player,
            null
            );
                }
            }
        }

    }
}
