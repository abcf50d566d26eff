/*
 * Runs the pack-opening screen. After a fade-in and a live connection it shows the count of
 * unopened packs, then maps PackDragController state changes onto animator parameters. A drop,
 * meaning IDLE reached from DraggedIntoDropArea, starts a coroutine that sends OpenProductCommand
 * for the first unopened pack. It fills the card slots with the returned cards and waits until
 * every card reports revealed. Model.CurrentState moves from Ready through OpenRequested,
 * Revealing and Complete (or Clearing), and returns to Ready when stateChanged receives OpenExit.
 * Fade-out waits until both the cards and the pack have left the screen.
 */
using cardinal.data;
using cardinal.src.common;
using cardinal.src.scenes.transitions;
using cardinal.src.util;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.commerce;
using solnerex.core.data.composition;
using hydra.commerce.commands;
using hydra.commerce.data;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace cardinal.src.commerce.openPacks
{
    [RequireComponent(typeof(Animator))]
    public class PackOpenScene : HandleSceneTransition
    {
        /// <summary>
        /// stateChanged casts its int argument to this enum, so the order of these values must
        /// match the numbers it is sent.
        /// </summary>
        public enum VisualState
        {
            PackStart,
            PackIdle,
            OpenIdle,
            OpenExit,
            PackExit
        }

        public OpenPackModel Model { get; private set; }

        [SerializeField]
        private PackDragController dragController = null;
        /// <summary>
        /// Slot i shows the opened card at index i, so there must be at least as many slots as the
        /// cards one pack returns.
        /// </summary>
        [SerializeField]
        private TriggeredInstantiator[] cardSlots = null;
        [SerializeField]
        private FreeTypePluginTextArea packCounter = null;

        [SerializeField]
        private Animator packUIAnimator = null;
        [SerializeField]
        private Animator runesAnimator = null;

        private Animator animator;

        private CommandExecutor executor;
        private ProductsProvider products;
        /// <summary>
        /// fadeOut waits until both flags are false. stateChanged clears them on OpenExit and
        /// PackExit.
        /// </summary>
        private bool cardsDisplayed = false;
        private bool packDisplayed = false;

        /// <summary>
        /// Sent to the animator as an int: Off is 0, Faded is 1 and Full is 2.
        /// </summary>
        private enum GhostLevel
        {
            Off,
            Faded,
            Full
        }

        private bool showNoPacksFeedback
        {
            set
            {
                packUIAnimator.SetBool("ShowNoPacksFeedback", value);
            }
        }

        private GhostLevel ghostLevel
        {
            set
            {
                animator.SetInteger("GhostLevel", (int)value);
            }
        }

        
        IEnumerator Start()
        {
            // The fade-in is interrupted on disconnect, and setup waits for a live connection
            // before it looks up services and shows the pack.
            yield return StartCoroutine(GetComponent<ScreenDisconnectionHandler>().InterruptOnDisconnect(fadeIn()));
            yield return new WaitUntil(() => DisconnectionNotifier.Instance.IsConnected);

            animator = GetComponent<Animator>();
            executor = Finder.FindOrThrow<CommandExecutor>();
            products = ProductsProvider.Find();

            dragController.OnDragStateChanged += handleDragStateChanged;

            updatePackOpeningState(false);
        }

        void OnDestroy()
        {
            dragController.OnDragStateChanged -= handleDragStateChanged;
        }

        private void handleDragStateChanged(PackDragController.DragState oldState, PackDragController.DragState newState)
        {
            switch (newState)
            {
                case PackDragController.DragState.Dragging:
                    // Picking the pack up hides the resting pack and its counter at once and shows
                    // the ghost at full strength.
                    if (oldState == PackDragController.DragState.IDLE)
                    {
                        animator.SetTrigger("HidePackInstant");
                        animator.SetBool("CounterVisible", false);
                        packDisplayed = false;

                        ghostLevel = GhostLevel.Full;
                    }
                    else if (oldState == PackDragController.DragState.DraggedIntoDropArea)
                    {
                        runesAnimator.SetBool("ShowDrop", false);
                    }
                    break;

                case PackDragController.DragState.IDLE:
                    if (oldState == PackDragController.DragState.DraggedIntoDropArea)
                    {
                        // Dragging stays off until stateChanged receives OpenIdle, so a second
                        // pack cannot be dropped while one is opening.
                        dragController.Active = false;
                        runesAnimator.SetBool("ShowHint", false);
                        StartCoroutine(openPackRoutine().InterruptOnDisconnect());
                        ghostLevel = GhostLevel.Off;
                    }
                    else if (oldState == PackDragController.DragState.Dragging)
                    {
                        // A release outside the drop area brings the resting pack back at once.
                        updatePackOpeningState(false);
                        packDisplayed = true;

                        ghostLevel = GhostLevel.Faded;
                    }
                    // The drop highlight is cleared on every return to IDLE, whatever the previous
                    // state was.
                    runesAnimator.SetBool("ShowDrop", false);
                    break;

                case PackDragController.DragState.DraggedIntoDropArea:
                    if (oldState == PackDragController.DragState.Dragging)
                    {
                        runesAnimator.SetBool("ShowDrop", true);
                    }
                    break;
            }
        }

        private void handlePackPressed()
        {
            clearCards();
        }

        /// <summary>
        /// animated is false at start and after a cancelled drag. It is true after an opening
        /// completes or fails.
        /// </summary>
        private void updatePackOpeningState(bool animated)
        {
            int packsCount = Model.UnopenedPacks.AllUnopenedPacksCount;
            
            animator.SetInteger("PacksAvailable", packsCount);

            if (packsCount > 0)
            {
                showNoPacksFeedback = false;
                packCounter.Text = packsCount.ToString();
                runesAnimator.SetBool("ShowHint", true);

                animator.SetBool("CounterVisible", packsCount > 0);
                animator.SetTrigger(animated ? "ShowPackAnimated" : "ShowPackInstant");

                ghostLevel = GhostLevel.Faded;
            }
            else
            {
                // With no packs only the feedback flag changes. The counter, the hint and the
                // ghost level are left as they were.
                showNoPacksFeedback = true;
            }
        }     

        private void stateChanged(int state)
        {
            switch ((VisualState)state)
            {
                case VisualState.OpenExit:
                    // Returning to Ready here is what allows openPackRoutine to open the next
                    // pack.
                    Model.CurrentState = OpenPackModel.State.Ready;
                    cardsDisplayed = false;
                    showNoPacksFeedback = Model.UnopenedPacks.AllUnopenedPacksCount <= 0;
                    break;

                case VisualState.OpenIdle:
                    // Dragging is turned back on, and each slot's card gets a 1-based index, so
                    // three slots get 1, 2 and 3.
                    dragController.Active = true;

                    for (int i = 0; i < cardSlots.Length; ++i)
                    {
                        cardSlots[i].Instantiate<RevealPackCard>().Index = i + 1;
                    }
                    break;

                case VisualState.PackExit:
                    packDisplayed = false;
                    break;

                case VisualState.PackIdle:
                    packDisplayed = true;
                    break;

                default:
                    break;
            }
        }

        private IEnumerator openPackRoutine()
        {
            // The whole routine is skipped unless the model is Ready, so a drop in any other state
            // opens nothing.
            if (Model.CurrentState == OpenPackModel.State.Ready)
            {
                animator.SetTrigger("Open");

                // open a pack
                List<DataComposition> openedPacks = new List<DataComposition>();
                // The pack group is always taken from the first unopened pack. The command fills
                // openedPacks with the resulting cards.
                solnerex.core.archetypes.ArchetypeID packId = products.GetAllUnopenedPacks()[0].PackGroupID;
                OpenProductCommand command = new OpenProductCommand(packId, openedPacks);
                executor.Execute(command);

                Model.CurrentState = OpenPackModel.State.OpenRequested;

                // The command is polled once per frame until it finishes.
                while (!command.Completed)
                {
                    yield return null;
                }

                if (command.Status().Failed)
                {
                    // On failure the animator resets, the state goes straight to Complete and the
                    // pack is shown again with animation. cardsDisplayed stays false.
                    animator.SetTrigger("Reset");
                    Model.CurrentState = OpenPackModel.State.Complete;
                    updatePackOpeningState(true);
                }
                else
                {
                    cardsDisplayed = true;
                    animator.SetTrigger("ServerReady");

                    RevealedComponent[] revealedComps = new RevealedComponent[openedPacks.Count];

                    // Card i goes into slot i. Each card's RevealedComponent is kept so the loop
                    // below can poll it.
                    for (int i = 0; i < openedPacks.Count; i++)
                    {
                        RevealPackCard card = cardSlots[i].Instantiate<RevealPackCard>();
                        card.Card = openedPacks[i];
                        revealedComps[i] = openedPacks[i].GetOne<RevealedComponent>();
                    }

                    Model.CurrentState = OpenPackModel.State.Revealing;

                    // wait until cards are revealed
                    bool allRevealed = false;
                    // All cards are re-checked every frame. The yield inside the loop means at
                    // least one frame passes even if every card is already revealed.
                    while (!allRevealed)
                    {
                        allRevealed = true;

                        for (int i = 0; i < revealedComps.Length; ++i)
                        {
                            if (revealedComps[i].Revealed == false)
                            {
                                allRevealed = false;
                                break;
                            }
                        }

                        yield return null;
                    }

                    Model.CurrentState = OpenPackModel.State.Complete;
                    updatePackOpeningState(true);
                }

            }
        }

        private void clearCards()
        {
            // Runs at most once per opening: it is skipped when the model is Ready or already
            // Clearing.
            if(Model.CurrentState != OpenPackModel.State.Ready && Model.CurrentState != OpenPackModel.State.Clearing)
            {
                animator.SetTrigger("ClearCards");
                Model.CurrentState = OpenPackModel.State.Clearing;

                for (int i = 0; i < cardSlots.Length; ++i)
                {
                    RevealPackCard card = cardSlots[i].Instantiate<RevealPackCard>();
                    card.Clearing();
                }
            }
        }

        public static OpenPackModel FetchModel()
        {
            // Throws through FindOrThrow if no PackOpenScene exists.
            return Finder.FindOrThrow<PackOpenScene>().Model;
        }

        protected override IEnumerator fadeIn()
        {
            yield return StartCoroutine(base.fadeIn());
        }

        /// <summary>
        /// Drag is switched off, exit and clear animations are triggered and the hint is hidden.
        /// Each step first checks its reference is not null.
        /// </summary>
        protected override IEnumerator fadeOut(SceneTransitionType targetSceneType)
        {
            if (dragController == null)
            {
                Debug.LogError("DragController is null");
            }
            else
            {
                dragController.Active = false;
            }
            
            if (animator == null)
            {
                Debug.LogError("Animator is null");
            }
            else
            {
                animator.SetTrigger("Back");
                animator.SetTrigger("ClearCards");
                animator.SetBool("CounterVisible", false);

                ghostLevel = GhostLevel.Off;

                // Only a pack that is on screen gets the hide animation.
                if (packDisplayed)
                {
                    animator.SetTrigger("HidePackAnimated");
                }
            }

            if (runesAnimator == null)
            {
                Debug.LogError("Runes Animator is null");
            }
            else
            {
                runesAnimator.SetBool("ShowHint", false);
            }

            // Waits for stateChanged to clear both flags before the base fade-out runs.
            while (cardsDisplayed || packDisplayed)
            {
                yield return null;
            }

            yield return StartCoroutine(base.fadeOut(targetSceneType));
        }
    }
}
