/*
 * Shows an overlay and blocks interaction with a canvas group while the subscribed model's
 * ShowDeckModTutorial is true, and reverses both when it is false.
 */
using solnerex.core;
using UnityEngine;

namespace cardinal.src.deck.selection
{
    public class DeckSelectTutorial : Subscriber<DeckSelectTutorialData>
    {
        [SerializeField] private GameObject showIfDeckModTutorial;
        [SerializeField] private CanvasGroup disableIfDeckModTutorial;

        /// <summary>
        /// Starts in the non-tutorial state until the first model change arrives.
        /// </summary>
        private void Awake()
        {
            showIfDeckModTutorial.SetActive(false);
            disableIfDeckModTutorial.interactable = true;
        }

        protected override void modelChanged()
        {
            showIfDeckModTutorial.SetActive(model.ShowDeckModTutorial);
            disableIfDeckModTutorial.interactable = !model.ShowDeckModTutorial;
        }
    }
}
