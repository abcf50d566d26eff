/*
 * Refills the source player's hand, then tops up the shared wildflower area. Draws repeat until
 * the hand reaches its size limit or both the player's deck and the wildflower area are empty.
 * Each draw is a SequenceAction followed by a PetalDrawn event. Afterwards the wildflower area is
 * filled back to four from the wildflower deck. WildflowersEmptied fires if that deck ends up
 * empty.
 */
using System.Collections.Generic;
using System.Linq;
using offlinePlay.offlineActions;
using offlinePlay.offlineContext;
using offlinePlay.offlineEntities;
using UnityEngine;
using zen.enums;

namespace zen.src.match.offlinePlay.actions {
    public class RefillHand : OfflineAction {

        public override IEnumerable<OfflineAction> execute() {
            LotusOfflinePlayer player = context.Source.OwningPlayer as LotusOfflinePlayer;
            OfflineEntity wildflowerDeck = (Match as LotusOfflineMatch).WildflowerDeck;
            OfflineEntity wildflowerArea = (Match as LotusOfflineMatch).WildflowerArea;
            // The hand limit is 5 with EnlightenedPath and 4 otherwise.
            int cardsInHand = player.HasSpecialPower(SpecialPowerTypes.EnlightenedPath) ? 5 : 4;

            yield return new SequenceAction("RefillHand");

            // The counts are read again on every pass of the loop.
            while (player.Hand.Children.Count() < cardsInHand && (player.Deck.Children.Count() > 0 || wildflowerArea.Children.Count() > 0)) {
                // With auto-draw on and cards left in the deck, the draw is taken from the deck
                // without a choice.
                if (player.AutoDrawFromDeck && player.Deck.Children.Count() > 0) {
                    yield return new SequenceAction("DrawPetal", new Move(player.Hand)).Targeting<OfflineEntity>(new SingleFrom(player.Deck));
                }
                else {
                    // Otherwise the player picks from the top deck card plus everything in the
                    // wildflower area. The prompt key includes the limit, for example
                    // "redraw.5.prompt".
                    yield return new SequenceAction("DrawPetal", new Move(player.Hand)).Targeting<OfflineEntity>(new SelectedFrom(player.Deck.Children.Take(1).Concat((Match as LotusOfflineMatch).WildflowerArea.Children), true, 1, -1).WithAutoSelect()
                        .WithPrompt("redraw." + cardsInHand + ".prompt").WithKind("RefillHandTargetInformation"));
                }

                yield return OfflineActionDecorators.Fire(new OfflineEvent("PetalDrawn"));
            }

            // For example, one wildflower in the area pulls 3. Six give a negative difference,
            // which Max clamps to 0.
            int toPull = Mathf.Max(0, 4 - wildflowerArea.Children.Count());

            yield return new SequenceAction("RefillWildflowers", new Move(wildflowerArea).Targeting<OfflineEntity>(new TakeFrom(toPull, wildflowerDeck)));

            // This check runs after the refill has been yielded.
            if (wildflowerDeck.Children.IsEmpty()) {
                yield return OfflineActionDecorators.Fire(new OfflineEvent("WildflowersEmptied"));
            }
        }
    }
}
