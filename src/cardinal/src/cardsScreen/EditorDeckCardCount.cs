/*
 * Shows the deck's total card count in the Text on its own object. It picks one of four localized
 * strings by comparing the total with the model's minimum. The label starts empty and is rewritten
 * on each dirty update.
 */
using cardinal.src.cardsScreen.data;
using cardinal.src.localization;
using solnerex.core;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.cardsScreen
{
    [RequireComponent(typeof (Text))]
    public class EditorDeckCardCount : VersionedSubscriber<DeckTotalCount>
    {
        Text label;

        private void Awake()
        {
            // Throws if the Text is missing, so dirtyUpdate can write to label without a check.
            label = GameObjectUtil.GetComponentOrThrow<Text>(gameObject);
            label.text = string.Empty;
        }

        protected override void dirtyUpdate()
        {
            // A minimum of zero means no target, so only the total is shown.
            if (model.Minimum == 0)
            {
                // Only the total is passed as a format argument here.
                label.text = L.LT("deckbuilder.ui.totalCards", model.TotalCardCount);
            }
            else
            {
                // Example: 28 cards against a minimum of 30 gives the too-few text, 30 gives
                // perfect, and 31 gives too many.
                if (model.TotalCardCount < model.Minimum)
                {
                    // The tooFew, tooMany and perfect keys all take the total first and the
                    // minimum second.
                    label.text = L.LT("deckbuilder.ui.totalCards.withMinimum.tooFew",
                        model.TotalCardCount, model.Minimum);
                }
                else if (model.TotalCardCount > model.Minimum)
                {
                    label.text = L.LT("deckbuilder.ui.totalCards.withMinimum.tooMany",
                        model.TotalCardCount, model.Minimum);
                }
                else
                {
                    label.text = L.LT("deckbuilder.ui.totalCards.withMinimum.perfect",
                        model.TotalCardCount, model.Minimum);
                }
            }
        }

    }
}
