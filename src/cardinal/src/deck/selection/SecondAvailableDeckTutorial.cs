/*
 * When the tutorial data asks for it, fades the second-deck tutorial in, waits for any input press
 * and then fades it out again. Otherwise it sets the overlay's canvas group so it neither takes
 * input nor blocks raycasts, letting clicks reach the dialog beneath it.
 */
namespace cardinal.src.deck.selection
{
    using System.Collections;
    using cardinal.src.rewards.rendering.stingers;
    using solnerex.core;
    using solnerex.core.input;
    using UnityEngine;

    class SecondAvailableDeckTutorial : Subscriber<DeckSelectTutorialData>
    {
        [SerializeField]
        private CanvasGroupFader tutorial;

        [SerializeField]
        private CanvasGroup tutorialCanvasGroup;

        protected override void modelChanged()
        {
            if (model.ShowSecondAvailableDeckTutorial)
            {
                StartCoroutine(play());
            }
            else
            {
                tutorialCanvasGroup.interactable = false;
                tutorialCanvasGroup.blocksRaycasts = false;
            }
        }

        private IEnumerator play()
        {
            var input = Finder.FindOrThrow<InputManager>();

            yield return tutorial.FadeTo(1f);

            // Checks for a new press once per frame; the fade-out begins on the first frame one
            // starts.
            while (!input.AnyPressStarted) { yield return null; }

            yield return tutorial.FadeTo(0f);
        }
    }
}
