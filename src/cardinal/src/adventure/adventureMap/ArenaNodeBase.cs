/*
 * Base behaviour for a node on the adventure map that drives its Animator from an
 * AdventureNodeModel and turns clicks into adventure commands. UpdateNode stores the model and,
 * when animated, marks a pending change. A subclass then calls beginStateChange, whose coroutine
 * waits until AnimateNodeChanges is called before firing the defeat animations. Start registers
 * the click listener, looks up input and the adventure provider, and enables hover handling only
 * after the animator is initialized and has a MouseOver parameter. Entry and exit progress is read
 * back from the shared AdventureNodeAnimationState.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using solnerex.core;
using solnerex.core.events;
using solnerex.core.input;
using solnerex.core.input.click;
using solnerex.core.commands;

using hydra.enums;

using cardinal.adventure;
using cardinal.adventure.commands;
using cardinal.src.common;
using cardinal.src.adventure.commands;
using cardinal.src.adventure.adventureMap;
using cardinal.src.audio;

namespace cardinal.src.adventure.adventureMap
{
    public abstract class ArenaNodeBase : MonoBehaviour
    {
        [SerializeField] private string selectSound = "Button_3";

        [SerializeField] protected Animator animator;
		[SerializeField] private GameObject selected;
        [SerializeField] private GameObject over;
		[SerializeField] protected AdventureNodeAnimationState animationState;

        /// <summary>
        /// Animator bool names; setDefeatState sets at most one of them true.
        /// </summary>
        private readonly string bool_defeatOpponentInstant = "defeatOpponentIdle";
        private readonly string bool_defeatOpponentAnim = "defeatOpponent";

        /// <summary>
        /// Format strings whose {0} is the fail count, so a count of 2 gives the trigger Defeat2.
        /// </summary>
        protected string defeatCounterInstant = "Defeat{0}Idle";
        protected string defeatCounterAnim = "Defeat{0}";

        protected AdventureNodeModel model;

        /// <summary>
        /// Starts true and is cleared only by AnimateNodeChanges, so after the first call later
        /// state changes animate without waiting.
        /// </summary>
        private bool awaitingTrigger = true;
        private InputManager input = null;
        private bool isSelected = false;
        AdventureProvider adventureProvider;
		bool hasMouseOverBehaviour = false;

        /// <summary>
        /// Selection seen on the previous UpdateSelection call, used so the select sound plays only
        /// on the change to selected.
        /// </summary>
        bool previouslySelected = false;

        protected bool HasMouseOverBehaviour
        {
            get
            {
                return hasMouseOverBehaviour;
            }
        }
        bool mouseOverState;

        public abstract bool IsVictory();
        public abstract void FlyOut(bool isMatch);

        public abstract string GetName();

        /// <summary>
        /// Reads through model, which stays null until UpdateNode has run.
        /// </summary>
        public AdventureNodeState state
        {
            get
            {
                return model.State;
            }
        }

        public bool HasPendingStateChange { get; private set; }

        protected void setDefeatState(bool defeated, bool animated = false)
        {
            animator.SetBool(bool_defeatOpponentInstant, defeated && !animated);
            animator.SetBool(bool_defeatOpponentAnim, defeated && animated);
        }

        /// <summary>
        /// Runs as a coroutine, so hover stays off until the animator reports initialized and the
        /// parameter check has run.
        /// </summary>
        IEnumerator Start()
        {
            start();

            this.transform.AddListener<ClickedEvent>(Clicked);

            input = InputManager.Find();
            Finder.TryFind<AdventureProvider>(out adventureProvider);

            while (!animator.isInitialized)
            {
                yield return null;
            }

			hasMouseOverBehaviour = AnimationUtil.HasParameter(animator, "MouseOver");
        }

        private void OnDestroy()
        {
            this.transform.RemoveListener<ClickedEvent>(Clicked);
        }

        protected virtual void start ()
        {
        }

        /// <summary>
        /// The pending flag is set before the virtual hook so that an override can call
        /// beginStateChange and see it.
        /// </summary>
        public void UpdateNode(AdventureNodeModel nodeModel, bool animated)
        {
            HasPendingStateChange = animated;
            model = nodeModel;

            updateNode(nodeModel, animated);
        }

        public void SetOpponentNumber(int opponentNumber)
        {
            animator.SetInteger("OpponentNum", opponentNumber);
        }

        public virtual void UpdateSelection(bool isSelected)
        {
            if(!previouslySelected)
            {
                if (isSelected)
                {
                    AudioUtil.Play(selectSound, transform);
                }
            }

            previouslySelected = isSelected;

            if (selected != null)
            if (selected.activeSelf != isSelected)
            {
                selected.SetActive(isSelected);
            }

            // The hover highlight is hidden on every call, whether or not the node is selected.
            if (over != null)
            {
                over.SetActive(false);
            }

            this.isSelected = isSelected;
        }

        protected virtual void updateNode(AdventureNodeModel nodeModel, bool animated)
        {
        }

        public virtual void EntranceFinished()
        {
        }

        /// <summary>
        /// Wiggles when no adventure is selected, or when the selected adventure is not in Rewards
        /// and the node has no model or is locked. Otherwise it executes SelectAdventureNode for
        /// this node.
        /// </summary>
        public void Clicked()
        {
			if (adventureProvider.SelectedAdventure != null && adventureProvider.SelectedAdventure.State != AdventureModel.States.Rewards
                && (model == null || model.IsLocked))
            {
				animator.SetTrigger("Wiggle");
			}
			else if ( adventureProvider.SelectedAdventure == null )
			{
				animator.SetTrigger("Wiggle");
			}
			else
			{
				Finder.FindOrThrow<CommandExecutor>().Execute(new SelectAdventureNode(model));
			}
        }

        private void Update()
        {
            if (input != null)
            if (HasMouseOverBehaviour)
            {
                // Completed nodes count as locked here, so they never show hover.
                var locked = model == null || model.IsLocked || model.State == AdventureNodeState.Complete;
                var show = !isSelected && !locked && input.IsMouseOver(transform);
                // The animator is written only when the hover result changes, not every frame.
                if (show != mouseOverState)
                {
                    mouseOverState = show;
                    animator.SetBool("MouseOver", !isSelected && !locked && input.IsMouseOver(transform));
                }
            }
        }

        /// <summary>
        /// Releases the waiting animateChanges coroutine and returns the animation state's
        /// enumerator for the caller to yield on.
        /// </summary>
        public IEnumerator AnimateNodeChanges()
        {
            awaitingTrigger = false;
            return animationState.AwaitNodeChanges();
        }

        /// <summary>
        /// The flag is cleared first, so one animated UpdateNode starts at most one coroutine.
        /// </summary>
        protected void beginStateChange()
        {
            if(HasPendingStateChange)
            {
                HasPendingStateChange = false;
                StartCoroutine(animateChanges());
            }
        }

        IEnumerator animateChanges()
        {
            while (awaitingTrigger)
            {
                yield return null;
            }

            // For example, FailCount 2 on an incomplete node fires Defeat2. A complete node skips
            // the counter and gets the animated defeat bool instead.
            if (model.FailCount > 0 && model.State != AdventureNodeState.Complete)
            {
                animator.SetTrigger(string.Format(defeatCounterAnim, model.FailCount));
            }

            setDefeatState(model.State == AdventureNodeState.Complete, true);
        }

        /// <summary>
        /// Does nothing once the exit has finished; only a selected node that exits into a match
        /// plays the Match exit.
        /// </summary>
        public virtual void Exit(bool match)
        {
			if ( !animationState.ExitFinished )
			{
            	if (isSelected && match)
            	{
					animator.SetBool("Out", false);
					animator.SetBool("Match", true);
				}
				else
				{
					animator.SetBool("Out", true);
				}
			}
        }
        
        public void DefeatInstant()
        {
            setDefeatState(true);
        }

        public bool Exiting
        {
            get
            {
                return !animationState.ExitFinished;
            }
        }

        public virtual void Enter()
        {
            // Cleared before the fade so that Entering reads true until the animation state marks
            // the entrance done.
            animationState.EntranceFinished = false;
            animator.SetBool("FadeComplete", true);
        }

        public bool Entering
        {
            get
            {
                return !animationState.EntranceFinished;
            }
        }

        public void SignalEntranceTimeout()
        {
            Debug.LogError("Entrance Timeout waiting for " + GetName(), this);
            animationState.SignalEntranceTimeout();
        }

        public bool IsBossNode
        {
            get
            {
                return model.Type == AdventureNodeType.QuestBoss;
            }
        }

        public int FailCount
        {
            get
            {
                return model.FailCount;
            }
        }

        public bool FeaturedGame
        {
            get;
            set;
        }
    }
}
