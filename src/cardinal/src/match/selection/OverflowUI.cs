/*
 * Runs the overflow panel, through which the player picks what to sacrifice when a destination
 * pile overflows. Show records the destination pile. UpdateSelection, called with each offer,
 * shows the panel at the pile's lane anchor, enables OK from the selection's buttons, and tracks
 * overflow-sacrifice offers by their counter. A new offer arriving while one is tracked counts as
 * a cancel and hides the panel. An overflow offer arriving while hidden executes OverflowSelection
 * for the parent of the first selectable entity. Start must run before UpdateSelection, since it
 * sets canvasGroup and the lookups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using cardinal.match.selection;
using cardinal.src.match.commands.misc;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.localization;
using solnerex.core.match;
using solnerex.core.match.selection.messages;
using hydra.match;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.match.selection
{
	[RequireComponent(typeof(CanvasGroup))]
	public class OverflowUI : MonoBehaviour
	{
		[SerializeField]
		private Button cancel;
		[SerializeField]
		private Button ok;

		[SerializeField]
		private RectTransform root;
		[SerializeField]
		private RectTransform leftAnchor;
		[SerializeField]
		private RectTransform rightAnchor;
		[SerializeField]
		private RectTransform centerAnchor;
		
		[SerializeField]
		public Transform CenterPresent;

		private OfferLogic currentOffer;
		private CanvasGroup canvasGroup;

		HydraSelectionControl selection;

		private CommandExecutor executor;

		private HydraMatchData match;

		/// <summary>
		/// Non-null while an overflow-sacrifice offer is being tracked; Hide resets it.
		/// </summary>
		private int? overflowOfferCounter;

		private Dictionary<EntityID, OverflowAnchor> anchors;

		public EntityComponent DestinationPile { get; private set; }

		public void Show(EntityComponent playedCard, EntityComponent destinationPile)
		{
			if(playedCard == null)
			{
				throw new ArgumentNullException("playedCard");
			}
			if(destinationPile == null)
			{
				throw new ArgumentNullException("destinationPile");
			}
			// playedCard is only checked for null; only the pile is stored.
			DestinationPile = destinationPile;
		}
		
		public void Hide()
		{
			DestinationPile = null;
			overflowOfferCounter = null;
		}
		
		public bool CanceledLastSelection { get; private set; }

		private void Start ()
		{
			anchors = new Dictionary<EntityID, OverflowAnchor>();
			// Read-only view over the same dictionary, so anchors added by RegisterAnchor appear
			// in it.
			Anchors = new ReadOnlyDictionary<EntityID, OverflowAnchor>(anchors);
			
			
			canvasGroup = GetComponent<CanvasGroup>();

			cancel.onClick.AddListener(cancelClicked);
			ok.onClick.AddListener(okClicked);

			Finder.TryFind(out this.selection);
			Finder.TryFind(out this.match);
			Finder.TryFind(out this.executor);

			//Start Invisible
			canvasGroup.alpha = 0;
		}

		public void UpdateSelection(OfferLogic offer)
		{
			//Hide yourself if your hangPosition is not set... we aren't in an overflow situation.
			var showOverlow = DestinationPile != null;
			
			//Set Visibility
			canvasGroup.alpha = showOverlow ? 1 : 0;

			if(showOverlow)
			{
				LaneData laneData = null;
				if(!DestinationPile.TryGetOne(out laneData))
				{
					throw new InvalidOperationException("Could not find lane data for destination pile, cannot present overflow sacrifice.");
				}

				RectTransform parent = null;
				switch(laneData.HangPosition)
				{
					case LaneData.HangPositions.Left:
						parent = leftAnchor;
						break;
					case LaneData.HangPositions.Right:
						parent = rightAnchor;
						break;
					case LaneData.HangPositions.Center:
						parent = centerAnchor;
						break;
				}
				
				// Passing false keeps the root's local values; its position is then zeroed so it
				// sits on the chosen anchor.
				root.SetParent(parent, false);
				root.transform.localPosition = Vector3.zero;
			}

			//Set Interactable.

			canvasGroup.interactable = showOverlow;
			canvasGroup.blocksRaycasts = showOverlow;

			//Set Buttons

			if(showOverlow)
			{
				ok.interactable = this.selection.Buttons.AllowConfirm;
			}

			//Manage Overflow Offers
			
			if(currentOffer != offer)
			{
				// Switching offers while one is tracked marks the last selection as canceled and
				// clears showOverlow for the check below.
				if(overflowOfferCounter != null)
				{
					CanceledLastSelection = true;

					Hide();
					showOverlow = false;
				}

				currentOffer = offer;
				
				var targetOffer = currentOffer as SelectionWithTargets;
				if(targetOffer != null && Prompts.IsOverflowSacrifice(targetOffer.Message.Prompt))
				{
					overflowOfferCounter = targetOffer.Message.Counter;
					
					if(!showOverlow)
					{
						// Requires at least one selectable entity, since First throws on an empty
						// sequence.
						var firstSelectable = this.selection.Indicators.Selectable.First();
						var destination = match.Entities.All[firstSelectable].Parent;
						executor.Execute(new OverflowSelection(destination));
					}
				}
			}
		}

		private void cancelClicked ()
		{
			CanceledLastSelection = true;
			if(this.selection.Indicators.Selected.Count > 0)
			{
				this.selection.Select(this.selection.Indicators.Selected.First());
			}
			this.selection.Pass();
			
			Hide();
		}
		
		private void okClicked ()
		{
			CanceledLastSelection = false;
			this.selection.Confirm();
			
			Hide();
		}

		public ReadOnlyDictionary<EntityID, OverflowAnchor> Anchors { get; private set; }

		public void RegisterAnchor(EntityID pile, OverflowAnchor anchor)
		{
			// Registering again for the same pile replaces the earlier anchor.
			anchors[pile] = anchor;
		}
	}
}
