/*
 * Guides a player through building a first deck by running a fixed sequence of step coroutines
 * while routing deck editor requests through a swappable endorser delegate. The tutorial coroutine
 * checks the ShowNewDeckTutorial preference and the editor state; if the state check fails, the
 * endorser switches to approve everything and the run ends. Each step installs its own endorser,
 * shows a prompt and waits for a condition such as a card being added. The last step approves
 * everything and turns the preference off.
 */
using cardinal.src.cardsScreen.data;
using cardinal.src.dialogs;
using cardinal.preferences;
using cardinal.src.tutorials;
using System;
using System.Collections;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.events;
using solnerex.core.input;
using solnerex.core.settings.serverSettings.save;
using hydra.deckeditor.data;
using UnityEngine;

namespace hydra.deckeditor.tutorials
{
    public class NewDeckTutorial : MonoBehaviour, IDeckEditorTutorial
    {
        #region Events
        [SerializeField] private RectTransform promptRoot;
        #endregion
        #region Variables
        [SerializeField] private AnimatedPrompt addACard1PromptPrefab;
        [SerializeField] private AnimatedPrompt addACard2PromptPrefab;
        [SerializeField] private AnimatedPrompt addAnotherFirstPromptPrefab;
        [SerializeField] private AnimatedPrompt addOrFinishPromptPrefab;
        [SerializeField] private AnimatedPrompt minIsGoodPromptPrefab;
        [SerializeField] private AnimatedPrompt renameOrDonePromptPrefab;

        /// <summary>
        /// Decides on a request by calling Deny on it or leaving it; it may hand back a coroutine
        /// for the caller, and every endorser here returns null.
        /// </summary>
        private delegate void Endorser(DeckEditorRequest request, out Coroutine coroutine);
        private DeckEditorDoinkers doinkers;
        private DeckEditScene scene;
        private EditDeckFromCollection model;
        /// <summary>
        /// Set by an endorser so the loop skips the step after the one running.
        /// </summary>
        private bool skipNextStep;
        private TutorialMessageControl tutorialControl;
        /// <summary>
        /// Cleared by endorsers when the player acts; only renameOrDone waits on it.
        /// </summary>
        private bool waiting;
        
        private Endorser endorser;

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }

        public NewDeckTutorial()
        {

        }
        #endregion

        #region MonoBehaviour Lifecycle
        /// <summary>
        /// Unity calls Reset in the editor when the component is added or reset, so the component
        /// starts disabled.
        /// </summary>
        private void Reset()
        {
            enabled = false;
        }
        #endregion
        #region Interface
        public void StartTutorial()
        {
            // Denies every request until the tutorial aborts or its first step installs its own
            // endorser.
            endorser = ALWAYS_DENY;
            var steps = new Func<IEnumerator>[]
            {
                addACard1,
                addACard2,
                addACardOrFinish,
                awaitMinCards,
                minIsGood,
                renameOrDone,
                done
            };
            StartCoroutine(tutorial(steps));
        }

        public bool Running { get; private set; }
        #endregion
        #region Tutorial Steps
        private IEnumerator tutorial(Func<IEnumerator>[] steps)
        {
            if (Prefs.ShowNewDeckTutorial)
            {
                Finder.FindOrThrow(out tutorialControl);
                doinkers = Finder.FindOrThrow<DeckEditorDoinkers>();

                // assertState also caches scene and model, which the steps use.
                if (!assertState())
                {
                    Debug.LogWarning("Tutorial aborted!");
                    endorser = ALWAYS_APPROVE;
                    yield break;
                }
                Running = true;
                // A skipped entry still takes its turn in the loop: the flag is cleared and the
                // loop moves to the next step.
                for (int i = 0; i < steps.Length; ++i)
                {
                    if (!skipNextStep)
                    {
                        yield return StartCoroutine(steps[i]());
                    }
                    else
                    {
                        skipNextStep = false;
                    }
                }
                Running = false;
            }
        }


        /// <summary>
        /// okButton is passed inverted as ShowMessage's third argument; the coroutine returns once
        /// no message is showing.
        /// </summary>
        private IEnumerator showTempPrompt(string text, AnimatedPrompt prefab, bool hasVO = true, bool okButton = false)
        {
            tutorialControl.ShowMessage(text, hasVO, !okButton, prefab, promptRoot);
            while (tutorialControl.IsShowingMessage)
                yield return null;
        }

        /// <summary>
        /// Returns false and logs the cause when the model is not an EditDeckFromCollection, the
        /// deck already has cards, or the collection has fewer than 3 cards.
        /// </summary>
        private bool assertState()
        {
            scene = Finder.FindOrThrow<DeckEditScene>();
            model = scene.Model as EditDeckFromCollection;

            if (model == null)
            {
                Debug.LogError("Unexpected model: " + scene.Model);
                return false;
            }
            if (model.Composition.GetOne<DeckTotalCount>().TotalCardCount > 0)
            {
                Debug.LogWarning("Deck contains cards!");
                return false;
            }
            // Three cards match the three add steps, each of which waits for one more card in the
            // deck.
            if (model.Collection.TotalCardCount < 3)
            {
                Debug.LogError("Collection contains less than 3 cards!");
                return false;
            }

            return true;
        }

        public void EndorseRequest(DeckEditorRequest request, out Coroutine coroutine)
        {
            // A non-null coroutine from the endorser is wrapped in one started on this component,
            // and the wrapped one is handed back to the caller.
            endorser(request, out coroutine);
            if (coroutine != null)
            {
                coroutine = StartCoroutine(wrapEndorse(request, coroutine));
            }
        }

        private IEnumerator wrapEndorse(DeckEditorRequest request, Coroutine coroutine)
        {
            yield return coroutine;
        }

        private void ALWAYS_DENY(DeckEditorRequest request, out Coroutine coroutine)
        {
            request.Deny();
            coroutine = null;
        }

        private void ALWAYS_APPROVE(DeckEditorRequest request, out Coroutine coroutine)
        {
            coroutine = null;
        }

        private bool isActualMoveToDeck(DeckEditorRequest request)
        {
            // A preliminary check is not counted as a move, so it passes through the fallback
            // branch without clearing waiting.
            return request is MoveToDeckRequest && !((MoveToDeckRequest)request).IsPreliminiaryCheck;
        }

        /// <summary>
        /// Gate for the first card: real adds pass and clear waiting, removals and finishes are
        /// denied with a reminder prompt, and exits and other requests pass.
        /// </summary>
        private void onlyAllowAddOrTrivial(DeckEditorRequest request, out Coroutine coroutine)
        {
            var allow = false;
            if (isActualMoveToDeck(request))
            {
                allow = true;
                waiting = false;
            }
            else if (request is MoveFromDeckRequest || request is FinishDeckRequest)
            {
                // The reminder runs as its own coroutine, so the request is denied at once.
                StartCoroutine(showTempPrompt
                    ("tutorial.deckEditor.newDeck.addAnotherFirst", addAnotherFirstPromptPrefab, true, false));
            }
            else if (request is ExitEditorRequest)
            {
                allow = true;
            }
            else
            {
                allow = true;
            }

            if (!allow)
                request.Deny();

            coroutine = null;
        }

        /// <summary>
        /// Like onlyAllowAddOrTrivial, except that finishing also passes and clears waiting; only
        /// removals get the reminder.
        /// </summary>
        private void onlyAllowAddOrFinishOrTrivial(DeckEditorRequest request, out Coroutine coroutine)
        {
            var allow = false;
            if (isActualMoveToDeck(request) || request is FinishDeckRequest)
            {
                waiting = false;
                allow = true;
            }
            else if (request is ExitEditorRequest)
            {
                allow = true;
            }
            else if (request is MoveFromDeckRequest)
            {
                StartCoroutine(showTempPrompt
                    ("tutorial.deckEditor.newDeck.addAnotherFirst", addAnotherFirstPromptPrefab, true, false));
            }
            else
            {
                allow = true;
            }

            if (!allow)
                request.Deny();

            coroutine = null;
        }

        /// <summary>
        /// Unlike the gates above, any MoveToDeckRequest passes, preliminary or not, and a finish
        /// sets skipNextStep so the loop skips the following step.
        /// </summary>
        private void onlyAllowAddOrTrivialSkipOnFinish(DeckEditorRequest request, out Coroutine coroutine)
        {
            var allow = false;
            if (request is MoveToDeckRequest)
            {
                allow = true;
                waiting = false;
            }
            else if (request is MoveFromDeckRequest)
            {
                StartCoroutine(showTempPrompt
                    ("tutorial.deckEditor.newDeck.addAnotherFirst", addAnotherFirstPromptPrefab, true, false));
            }

            if (request is ExitEditorRequest)
            {
                allow = true;
            }
            else if (request is FinishDeckRequest)
            {
                allow = true;
                skipNextStep = true;
            }
            else
            {
                allow = true;
            }

            if (!allow)
                request.Deny();

            coroutine = null;
        }

        /// <summary>
        /// Approves every request and clears waiting, which ends renameOrDone's wait on the next
        /// request.
        /// </summary>
        private void stopWaitingAfterAny(DeckEditorRequest request, out Coroutine coroutine)
        {
            waiting = false;
            ALWAYS_APPROVE(request, out coroutine);
        }

        private void allowAny(DeckEditorRequest request, out Coroutine coroutine)
        {
            coroutine = null;
        }

        private IEnumerator waitForCloseThenDestroy(AnimatedPrompt prompt)
        {
            while (prompt.State != AnimatedPrompt.States.CLOSED)
                yield return null;

            Destroy(prompt.gameObject);
        }

        private IEnumerator closeAndDestroy(AnimatedPrompt prompt)
        {
            yield return prompt.CloseAndWait();
            Destroy(prompt.gameObject);
        }

        /// <summary>
        /// Ends once the deck total reaches one more than at the start, and it checks only when the
        /// count's version changes. Example: starting at 2 the target is 3; a removal to 1 and then
        /// two adds end the wait.
        /// </summary>
        private IEnumerator waitForCardAdd()
        {
            var counts = model.Composition.GetOne<DeckTotalCount>();
            var targetCount = counts.TotalCardCount + 1;
            var cached = counts.Version;
            var done = false;

            while (!done)
            {
                if (cached != counts.Version)
                {
                    if (counts.TotalCardCount >= targetCount)
                        done = true;

                    cached = counts.Version;
                }
                yield return null;
            }
        }
        #endregion
        #region Tutorial Steps
        #region First Add
        private IEnumerator addACard1()
        {
            endorser = onlyAllowAddOrTrivial; //remove this if they wish to allow removal now

            tutorialControl.ShowMessage("tutorial.deckEditor.newDeck.VO1", true, false, 
                prefabOverride: addACard1PromptPrefab, rootOverride: promptRoot);
            yield return waitForCardAdd();
            // Clears the prompt and waits until it has closed, so it is gone before the next step
            // shows its own.
            tutorialControl.Clear(true);
            while (tutorialControl.IsShowingMessage)
                yield return null;
        }

        private IEnumerator addACard2()
        {
            endorser = onlyAllowAddOrFinishOrTrivial;
            tutorialControl.ShowMessage("tutorial.deckEditor.newDeck.VO2", true, false, 
                prefabOverride: addACard2PromptPrefab, rootOverride: promptRoot);
            yield return waitForCardAdd();
            tutorialControl.Clear(true);
            while (tutorialControl.IsShowingMessage)
                yield return null;
        }

        private IEnumerator addACardOrFinish()
        {
            endorser = onlyAllowAddOrFinishOrTrivial;
            tutorialControl.ShowMessage("tutorial.deckEditor.newDeck.VO3", true, false, 
                prefabOverride: addOrFinishPromptPrefab, rootOverride: promptRoot);
            yield return waitForCardAdd();
            tutorialControl.Clear(true);
            while (tutorialControl.IsShowingMessage)
                yield return null;
        }
        #endregion

        /// <summary>
        /// Shows no prompt; every request passes until the editor's validator reports that the
        /// minimum count is met.
        /// </summary>
        private IEnumerator awaitMinCards()
        {
            endorser = allowAny;
            while (!model.Validator.DeckMeetsMinimumCount())
                yield return null;
        }

        private IEnumerator minIsGood()
        {
            endorser = stopWaitingAfterAny;
            // The only prompt here shown with okButton true; the step ends once the message is no
            // longer showing.
            yield return showTempPrompt
                ("tutorial.deckEditor.newDeck.VO4", minIsGoodPromptPrefab, true, true);
        }
        //selecting done, selecting another filter, or saving takes over
        private IEnumerator renameOrDone()
        {
            endorser = stopWaitingAfterAny;
            
            tutorialControl.ShowMessage("tutorial.deckEditor.newDeck.VO5", true, false, 
                prefabOverride: renameOrDonePromptPrefab, rootOverride: promptRoot);
            doinkers.ShowDoneDoinker();
            doinkers.ShowFilterDoinker();

            // Ends on a request through stopWaitingAfterAny or on any input press; the press is
            // checked after each yield, so the first check falls on the next frame.
            waiting = true;
            //probably better to look for changes in the filters/masks, but this is easier
            var input = Finder.FindOrThrow<InputManager>();
            while (waiting)
            {
                yield return null;
                if (input.AnyPressStarted)
                    waiting = false;
            }
            // Hides the done and filter highlights shown above, then clears the prompt and waits
            // for it to close.
            doinkers.HideDoinkers();
            tutorialControl.Clear(true);
            while (tutorialControl.IsShowingMessage)
                yield return null;
        }

        private IEnumerator done()
        {
            endorser = ALWAYS_APPROVE;
            // Turning the preference off makes later runs of tutorial exit at once; Running stays
            // true until this save completes.
            solnerex.core.settings.serverSettings.save.SaveRequest save = Prefs.ShowNewDeckTutorial.Set(false);
            while (!save.Completed)
                yield return null;
        }
        #endregion
    }
}
