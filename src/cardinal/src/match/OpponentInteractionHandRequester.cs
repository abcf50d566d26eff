/*
 * Animates the opponent's hand card that the opponent is interacting with, along with cards
 * returning to the hand. newInteractedSet takes a new interacted entity and flavor string. It
 * queues a return animation for the previous card, maps the flavor to an AnimationType and an
 * anchor animator position, and records start times. If the match command queue is active, it
 * defers through a coroutine that re-checks the interaction model. On each update, updateCards
 * overwrites visibility transforms: for Player2 it slides the in-hand card out, it moves a dragged
 * card toward predictionAnchor, and it interpolates returning cards, each with its own
 * PathAnimator, whose objects are destroyed when they finish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using cardinal.src.match.interaction;
using solnerex.core;
using zen.match;
using solnerex.core.rendererManagement.configData;
using solnerex.core.data.composition;
using solnerex.core.animation.paths;
using solnerex.core.match;

namespace cardinal.src.match
{
	public class OpponentInteractionHandRequester : OpponentInteractionRequester
	{
		/// <summary>
		/// Cards sliding back into the hand; finished ones gather in doneAnimatingBack and are
		/// removed after the loop, so the set is never changed while it is being enumerated.
		/// </summary>
		private HashSet<AnimatingBackWithPathAnimatorData> animatingBackCards = new HashSet<AnimatingBackWithPathAnimatorData>();
		private HashSet<AnimatingBackWithPathAnimatorData> doneAnimatingBack = new HashSet<AnimatingBackWithPathAnimatorData>();

		[SerializeField]
		private Animator anchorAnimator;

		[SerializeField]
		private Transform predictionAnchor;

		[SerializeField]
		private AnimationClip fromHandToDrag;

		[SerializeField]
		private AnimationClip backFromDrag;

		[SerializeField]
		private Vector3 handSlideOutOffset = new Vector3(0,0,1);

		[SerializeField]
		private AnimationClip handSlideOut;

		[SerializeField]
		private AnimationClip handSlideBack;

		LocalTransform offset = new LocalTransform(new Vector3(0,0,2), Vector3.one, Quaternion.identity);

		EntityComponent player1Hand;
		EntityComponent player2Hand;
		Transform cachedTransform;

		MatchCommandQueue animationQueue;
		PathAnimator dragSlideAnimator;
		PathAnimator handSlideAnimator;

		/// <summary>
		/// Return of the still-interacted card from a drag back to its in-hand pose, kept apart
		/// from animatingBackCards, which drops any card that is currently interacted.
		/// </summary>
		AnimatingBackWithPathAnimatorData? animatingCurrentBackToHand = null;

		AnimationType currentAnimationType = AnimationType.InHand;
		EntityComponent currentlyInteractedEntity;
		AnimationType lastAnimationDisplayed = AnimationType.InHand;
		/// <summary>
		/// Time stamps from Time.time: interactionChangedAt times the hand slide-out, and
		/// leftHandAt times the drag slide.
		/// </summary>
		float interactionChangedAt = 0;
		float leftHandAt = 0;

		private enum AnimationType
		{
			InHand,
			Dragging,
			DraggingLeft,
			DraggingRight
		}

		private bool isInHand(EntityComponent entity)
		{
			// A card with no parent, or one parented elsewhere, counts as out of the hand.
			return entity.Parent != null && (entity.Parent == player1Hand || entity.Parent == player2Hand);
		}

		protected override void initializeWithData(HydraMatchData matchData)
		{
			this.cachedTransform = this.transform;

			this.player1Hand = matchData.Entities.Player1.Hand;
			this.player2Hand = matchData.Entities.Player2.Hand;

			this.animationQueue = Finder.FindOrThrow<MatchCommandQueue>();

			// Both animators start with identity transforms; their start and end are assigned
			// before each sample.
			this.dragSlideAnimator = hydra.match.effects.CardAnimatorFactory.Get("dragSlide", GlobalTransform.IdentityTransform, GlobalTransform.IdentityTransform, fromHandToDrag);
			this.dragSlideAnimator.transform.parent = this.transform;

			this.handSlideAnimator = hydra.match.effects.CardAnimatorFactory.Get("handSlide", GlobalTransform.IdentityTransform, GlobalTransform.IdentityTransform, handSlideOut);
			this.handSlideAnimator.transform.parent = this.transform;
		}

		private bool isAnimatingDrag
		{
			// Depends on enum order: every value declared after InHand is a drag.
			get { return currentAnimationType > AnimationType.InHand; }
		}

		protected override void updateCards(IDictionary<DataComposition, VisibilityConfiguration> cards)
		{
			if(currentlyInteractedEntity != null)
			{
				// Once the card leaves the hand, for example when it is played, it stops being
				// animated here.
				if(!isInHand(currentlyInteractedEntity))
				{
					currentlyInteractedEntity = null;
				}
				else
				{
					VisibilityConfiguration data;
					if(cards.TryGetValue(currentlyInteractedEntity, out data))
					{
						var activeTime = Time.time - interactionChangedAt;
						var leftHandTime = Time.time - leftHandAt;
						if(currentAnimationType == AnimationType.InHand)
						{
							if(animatingCurrentBackToHand != null)
							{
								float dur = Time.time - animatingCurrentBackToHand.Value.StartTime;

								var config = cards[animatingCurrentBackToHand.Value.Card];
								var anim = animatingCurrentBackToHand.Value;
								// The end is re-aimed every update at the card's current hand
								// slot, so the return follows layout changes while it runs.
								anim.Animator.EndTransform = config.Transform;

								config.Transform = animatingCurrentBackToHand.Value.Animator.GetTransformAtTime(dur);
								if(dur >= animatingCurrentBackToHand.Value.Animator.GetDuration())
								{
									stopAnimatingBackToHand();
									// Restarting the timer makes the Player2 slide-out begin from
									// time 0 after the return ends.
									interactionChangedAt = Time.time;
								}
							}
							else if(player == OpponentInteractionRequester.Player.Player2)
							{
								// The card slides from its hand pose toward the pose offset by
								// handSlideOutOffset; 0.3 s after the interaction changed, it
								// samples the slide at 0.3 s.
								var handTransform = data.Transform;
								offset.position = handSlideOutOffset;
								handSlideAnimator.StartTransform = handTransform;
								handSlideAnimator.EndTransform = offset.ToGlobal(handTransform);
								data.Transform = handSlideAnimator.GetTransformAtTime(activeTime);
							}
						}
						else
						{
							// During the drag slide's duration the card moves from its captured
							// start toward predictionAnchor; after that it is snapped to the
							// anchor.
							if(leftHandTime < dragSlideAnimator.GetDuration())
							{
								dragSlideAnimator.EndTransform = new GlobalTransform(predictionAnchor);
								data.Transform = dragSlideAnimator.GetTransformAtTime(leftHandTime);

								data.GetOne<renderer.configData.CardAnimationData>().AtRest = false;
							}
							else
							{
								data.Transform = new GlobalTransform(predictionAnchor);

								data.GetOne<renderer.configData.CardAnimationData>().AtRest = false;
							}
						}
					}
				}
			}

			foreach(var animInfo in animatingBackCards)
			{
				// A returning card is dropped once it leaves the hand or becomes the interacted
				// card again.
				if(!isInHand(animInfo.Card) || animInfo.Card == currentlyInteractedEntity)
				{
					doneAnimatingBack.Add(animInfo);
					continue;
				}
				float dur = Time.time - animInfo.StartTime;

				var config = cards[animInfo.Card];
				animInfo.Animator.EndTransform = config.Transform;

				config.Transform = animInfo.Animator.GetTransformAtTime(dur);
				if(dur >= animInfo.Animator.GetDuration())
				{
					doneAnimatingBack.Add(animInfo);
				}
			}

			// Removes finished entries before their animator objects are destroyed; the Clear
			// afterwards keeps them from being destroyed twice on the next update.
			ListUtil.NonAllocatingExceptWith(animatingBackCards, doneAnimatingBack);
			
			foreach(var animInfo in doneAnimatingBack)
			{
				Object.Destroy(animInfo.Animator.gameObject);
			}
			doneAnimatingBack.Clear();
		}

		protected override void newInteractedSet(EntityComponent newInteractedEntity, string newFlavor)
		{
			var cards = SampleUtil.GetCards((MatchCardLayer)Layer);

			var previousInteractedEntity = currentlyInteractedEntity;

			if(currentlyInteractedEntity != null && currentlyInteractedEntity != newInteractedEntity)
			{
				var data = cards[currentlyInteractedEntity.Composition];

				// The previous card returns with backFromDrag if it was being dragged, and with
				// handSlideBack otherwise.
				animatingBackCards.Add(new AnimatingBackWithPathAnimatorData(currentlyInteractedEntity, data.Transform, isAnimatingDrag ? backFromDrag : handSlideBack, cachedTransform));
			}

			// Cleared up front, so a deferred call leaves no interacted card until the coroutine
			// replays it.
			currentlyInteractedEntity = null;

			if(newInteractedEntity != null && isInHand(newInteractedEntity))
			{
				if(animationQueue.Active)
				{
					StartCoroutine(waitForAnimationQueueToClear(newInteractedEntity, newFlavor));
					return;
				}

				// Flavors map to anchor positions: "DraggingLeftLane" gives 1, "Dragging" gives 2
				// and "DraggingRightLane" gives 3; any other flavor means in hand.
				if(newFlavor == "Dragging")
				{
					currentAnimationType = AnimationType.Dragging;

					anchorAnimator.SetInteger("Position", 2);
				}
				else if(newFlavor == "DraggingLeftLane")
				{
					currentAnimationType = AnimationType.DraggingLeft;

					anchorAnimator.SetInteger("Position", 1);
				}
				else if(newFlavor == "DraggingRightLane")
				{
					currentAnimationType = AnimationType.DraggingRight;

					anchorAnimator.SetInteger("Position", 3);
				}
				else
				{
					currentAnimationType = AnimationType.InHand;
				}

				// Timers and animations restart only when the type or the card changes, so
				// repeated identical calls leave running animations alone.
				if(currentAnimationType != lastAnimationDisplayed || newInteractedEntity != previousInteractedEntity)
				{
					interactionChangedAt = Time.time;

					// Starting a drag from the hand, or on a different card, triggers the anchor
					// and captures the card's current transform as the drag start.
					if(isAnimatingDrag && (lastAnimationDisplayed == AnimationType.InHand || newInteractedEntity != previousInteractedEntity))
					{
						anchorAnimator.SetTrigger("Start");

						dragSlideAnimator.StartTransform = cards[newInteractedEntity].Transform;

						leftHandAt = Time.time;
					}
					else if(newInteractedEntity == previousInteractedEntity && lastAnimationDisplayed != AnimationType.InHand && currentAnimationType == AnimationType.InHand)
					{
						var data = cards[newInteractedEntity.Composition];

						stopAnimatingBackToHand();
						animatingCurrentBackToHand = new AnimatingBackWithPathAnimatorData(newInteractedEntity, data.Transform, backFromDrag, cachedTransform);
					}
					else
					{
						stopAnimatingBackToHand();
					}
				}

				lastAnimationDisplayed = currentAnimationType;
				currentlyInteractedEntity = newInteractedEntity;
			}
		}

		/// <summary>Destroys the path animator of a return to the hand in progress, and forgets the return.</summary>
		private void stopAnimatingBackToHand()
		{
			if(animatingCurrentBackToHand != null)
			{
				Object.Destroy(animatingCurrentBackToHand.Value.Animator.gameObject);
				animatingCurrentBackToHand = null;
			}
		}

		private IEnumerator waitForAnimationQueueToClear(EntityComponent pendingEntity, string pendingFlavor)
		{
			while(animationQueue.Active)
			{
				yield return null;
			}
			// The deferred interaction is replayed only if this entity and flavor are still the
			// latest in the interaction model; otherwise it is dropped.
			if(pendingEntity.EntityID == interactionModel[playerID].LastInteracted)
			{
				if(pendingFlavor == interactionModel[playerID].Flavor)
				{
					newInteractedSet(pendingEntity, pendingFlavor);
				}
			}
		}

		public override int Layer
		{
			get
			{
				// The same value is cast to MatchCardLayer when cards are sampled in
				// newInteractedSet.
				return 2;
			}
		}
	}
}
