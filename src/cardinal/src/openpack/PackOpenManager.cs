/*
 * Drives the reveal of a pack's contents. OpenPack takes the dropped pack model and starts
 * openPackRoutine, which asks the server to open the product and plays the open animations. The
 * routine then waits for the pack animation event, for earlier cards to clear and for the card
 * slots to exist. It fills one card per opened item and waits until every card is revealed.
 * Animation callbacks clear the waiting flags that the coroutines poll. Clearing plays a fly-out
 * and hides the cards, and a scene fade-out waits for it.
 */
using cardinal.data;
using cardinal.src.common;
using cardinal.src.scenes.transitions;
using cardinal.src.util;
using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.commands;
using solnerex.core.ids;
using solnerex.core.session;
using hydra.commerce.commands;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using solnerex.core.data;
using solnerex.core.data.composition;
using hydra.commerce.data;

namespace cardinal.src.openpack
{
    [RequireComponent(typeof(Animator))]
    public class PackOpenManager : HandleSceneTransition
    {
        [SerializeField] private RevealPackCard cardPrefab = null;
        [SerializeField, Range(0, 9)] private int outroLayer = 1;
        /// <summary>
        /// Card models are created under these roots in order and indexed by content position, so
        /// an opened pack's item count has to stay within the number of roots.
        /// </summary>
        [SerializeField] private Transform[] cardRoots = new Transform[0];
        
        private ArchetypeComponent archetype;
        private GameObject pack;
        private Animator animator;
        private List<RevealedComponent> cardsData;

        /// <summary>
        /// opening spans the whole open routine; hasCards is set once cards are shown and cleared
        /// by FlyOutComplete; waitingForOpen is cleared by PackOpenAnimationComplete; clearingCards
        /// spans the fly-out coroutine.
        /// </summary>
        private bool opening;
        private bool initialized;
        private bool waitingForOpen;
        private bool hasCards;
        private bool clearingCards;
        
        private List<RevealPackCard> cardsModels = new List<RevealPackCard>(6);

        public bool Opening
        {
            get { return opening; }
        }

        public bool Busy
        {
            get { return hasCards || opening; }
        }

        void Start()
        {
            animator = GetComponent<Animator>();
            StartCoroutine(initialize());
        }

        IEnumerator initialize()
        {
            // Creates one hidden card slot per frame; initialized tells openPackRoutine that every
            // slot exists.
            for (int i = 0; i < cardRoots.Length; ++i)
            {
                RevealPackCard packCard = GameObjectUtil.Instantiate(cardPrefab, cardRoots[i]);
                cardsModels.Add(packCard);
                packCard.gameObject.SetActive(false);
                yield return null;
            }
            initialized = true;
        }

        public void OpenPack(ArchetypeComponent archetypeComponent, GameObject packModel)
        {
            // Only one pack opens at a time; a second call while opening logs an error and is
            // ignored.
            if (opening)
            {
                Debug.LogError("Attempting to open a second concurrent pack!");
                return;
            }
            archetype = archetypeComponent;
            pack = packModel;

            pack.transform.SetParent(transform, false);
            pack.name = "pack";

            // doneOpeningPack is chained after the open routine to reset opening and notify
            // OpenPackScene.
            StartCoroutine(openPackRoutine().InterruptOnDisconnect().Then(doneOpeningPack()));
        }

        IEnumerator openPackRoutine()
        {
            opening = true;

            var packAnimator = pack.GetComponent<Animator>();

            var openedContents = new List<DataComposition>();
            packAnimator.SetTrigger("WaitingForServer");

            // Cards left from a previous pack start flying out while the server request is in
            // flight; the wait further down holds until they are gone.
            if (hasCards && !clearingCards)
            {
                ClearCards();
            }
            var nextID = archetype.ArchetypeID;
            OpenProductCommand openCommand = new OpenProductCommand(nextID, openedContents);
            yield return CommandUtil.Execute(openCommand);

            // On failure the routine ends here, and no cards are shown.
            if (openCommand.Status().Failed)
            {
                yield break;
            }

            waitingForOpen = true;
            packAnimator.SetTrigger("Open");
            animator.SetTrigger("Open");

            // Waits until the pack animation has reported completion, earlier cards have flown
            // out, and all card slots exist.
            while (waitingForOpen || hasCards || clearingCards || !initialized)
            {
                yield return null;
            }

            hasCards = true;

            cardsData = new List<RevealedComponent>(openedContents.Count);
            for (int i = 0; i < openedContents.Count; i++)
            {
                cardsModels[i].Card = openedContents[i];
                cardsData.Add(openedContents[i].GetOne<RevealedComponent>());
                yield return null;
            }

            for(int i = 0; i < openedContents.Count; ++i)
            {
                cardsModels[i].gameObject.SetActive(true);
            }
            animator.SetInteger("CardCount", openedContents.Count);

            animator.SetTrigger("ShowCards");
            pack = null;

            // Polls every frame until each revealed component reports Revealed.
            bool allRevealed = false;
            while (!allRevealed)
            {
                allRevealed = true;
                foreach (var card in cardsData)
                {
                    if (!card.Revealed)
                    {
                        allRevealed = false;
                        break;
                    }
                }
                yield return null;
            }
        }

        public void PackOpenAnimationComplete()
        {
            waitingForOpen = false;
        }

        public void Event_RevealAllCards()
        { 
            foreach(RevealPackCard card in cardsModels)
            {
                card.RevealCard();
            }
        }
        
        private IEnumerator doneOpeningPack()
        {
            opening = false;
            Finder.FindOrThrow<OpenPackScene>().DoneOpeningPack();
            yield break;
        }

        private IEnumerator waitForFlyOut()
        {
            animator.SetTrigger("Clear");

            foreach (RevealPackCard card in cardsModels)
            {
                card.Clearing();
            }
            clearingCards = true;

            // hasCards is cleared by FlyOutComplete when the animator leaves the flyout state;
            // only then is the card data dropped and the slots hidden.
            while (hasCards)
            {
                yield return null;
            }
            cardsData.Clear();

            foreach (var card in cardsModels)
            {
                card.gameObject.SetActive(false);
            }
            clearingCards = false;
        }

        public void ClearCards()
        {
            // Prevents a second fly-out while one is already running, and does nothing when no
            // cards are shown.
            if (hasCards && !clearingCards)
            {
                StartCoroutine(waitForFlyOut());
            }
        }

        public void FlyOutComplete()
        {
            hasCards = false;
        }

        public override int FadeOutLayer
        {
            get { return outroLayer; }
        }

        /// <summary>
        /// Holds the scene transition until any shown cards have flown out.
        /// </summary>
        protected override IEnumerator fadeOut(SceneTransitionType targetSceneType)
        {
            ClearCards();
            while (hasCards)
            {
                yield return null;
            }
        }
    }
}
