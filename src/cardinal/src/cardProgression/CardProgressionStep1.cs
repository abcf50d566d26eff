/*
 * First step of the card progression dialog: it shows the offered card, records it as the card to
 * upgrade from, and on commit plays the matching animation. modelChanged reads the select data,
 * puts the offer's first key into slot 0 and selects it. Before commit, dirtyUpdate finds the slot
 * showing UpgradeFrom and moves the selection hint onto it. On commit it fires, once, the animator
 * trigger named after that slot. From then on, update closes the dialog on any press unless the
 * animation controller reports that step 2 has begun.
 */
using cardinal.src.dialogs;
using UnityEngine;
using System.Collections.Generic;
using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.commands;
using solnerex.core.data;
using solnerex.core.data.composition;
using solnerex.core.data.providers;
using solnerex.core.events;
using solnerex.core.ids;
using solnerex.core.input;
using solnerex.core.session;
using solnerex.core.ui.moz;
using hydra.cardProgression.messages.outgoing;
using cardinal.src.ui;
using cardinal.src.audio;

namespace cardinal.src.cardProgression
{
	[RequireComponent(typeof(CardProgressionAnimationController))]
	public class CardProgressionStep1 : VersionedSubscriber<CardProgressionReturnData>
	{
		[SerializeField]
		private Animator progressionAnimator;

		[SerializeField]
		private RectTransform selectionHint;

		[SerializeField]
		private string selectSound = "LevelupSelectCard";

		[SerializeField]
		private CardViewProvider[] cardSlots;

		[SerializeField]
		private PlayAudioSoundWithDelay levelUpSound;

		[SerializeField]
		private bool soundFollowsTransform;
		
		CardProgressionAnimationController animationController;
		
		/// <summary>
		/// Maps each upgradable archetype to its options. It is set in modelChanged and read by
		/// SelectCard.
		/// </summary>
		CardProgressionSelectData selectData;

		private InputManager input;

		bool anyPressClosesDialog;
		
		bool animating = false;
		
		CardViewProvider selectedRenderer;
		
		#region Unity Event Functions

		protected override void start ()
		{
			base.start ();
			this.animationController = GetComponent<CardProgressionAnimationController>();
		}

		public void SelectCard(ArchetypeComponent card)
		{
			// Only offered cards are accepted. Re-selecting the current card, or selecting after
			// commit, does nothing, so the sound plays only on a real change.
			if (this.selectData.Offer.ContainsKey(card) && this.model.UpgradeFrom != card &&  !this.model.Committed)
			{
				this.model.UpgradeFrom = card;
				if (soundFollowsTransform)
				{
					AudioUtil.Play(selectSound, transform);
				}
				else
				{
					AudioUtil.Play(selectSound, transform.position);
				}
			}
		}
		
		#endregion
		
		protected override void modelChanged()
		{
			selectData = data.GetOne<CardProgressionSelectData>();

			List<ArchetypeComponent> archOffer = new List<ArchetypeComponent>(selectData.Offer.Keys);

			// Only one offered card is expected. Extra keys are logged, and only the first goes
			// into slot 0.
			if (archOffer.Count > 1)
			{
				Debug.LogError("More than one offer found for a level up dialog");
			}
			this.cardSlots[0].Model = archOffer[0];			
			
			this.SelectCard(this.cardSlots[0].Model);
		}

		protected override void update()
		{
			base.update ();

			if (anyPressClosesDialog && input.AnyPressStarted && !this.animationController.step2Began)
			{
				levelUpSound.SoundFollowsTransform = soundFollowsTransform;
				levelUpSound.Stop();
				levelUpSound.enabled = false;
				transform.DispatchEvent(new CloseDialogRequest());
			}
		}
		
		protected override void dirtyUpdate()
		{
			this.selectedRenderer = this.getRenderer(this.model.UpgradeFrom);
			
			this.selectionHint.gameObject.SetActive(this.model.UpgradeFrom != null && this.model.UpgradeTo == null);
			if (this.model.Committed)
			{
				// The animating flag makes the trigger, markup disable and input lookup run only
				// on the first dirty update after commit.
				if (!animating)
				{
					// The trigger name is the slot's GameObject name, so the animator's triggers
					// must match the slot names.
					this.progressionAnimator.SetTrigger(this.selectedRenderer.name);
					
					MozSourceMarkup sourceMarkup = this.selectedRenderer.GetComponentInChildren<MozSourceMarkup>();
					if (sourceMarkup != null)
					{
						sourceMarkup.enabled = false;
					}

					anyPressClosesDialog = true;
					input = InputManager.Find();
					this.animating = true;
				}
			}
			else
			{
				if (this.selectedRenderer != null)
				{
					this.selectionHint.position = this.selectedRenderer.transform.position;
				}
			}
		}
		
		void swapCards()
		{
			this.selectedRenderer.Model = this.model.UpgradeTo;
		}
		
		CardViewProvider getRenderer(ArchetypeComponent arch)
		{
			CardViewProvider ret = null;
			if (arch != null)
			{
				for (int i = 0; i < this.cardSlots.Length; ++i)
				{
					// Slots are matched by archetype ID; if no slot matches, or arch is null, the
					// result is null.
					if (arch.ArchetypeID == cardSlots[i].ArchID)
					{
						ret = this.cardSlots[i];
						break;
					}
				}
			}
			return ret;
		}
		
	}
}
