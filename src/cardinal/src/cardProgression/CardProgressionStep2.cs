/*
 * Second step of the card progression dialog: it shows the cards the selected card can become and
 * commits the player's pick. MakeChoiceCards destroys earlier renderers and spawns one per option
 * under the cardA and cardB anchors. Card clicks that bubble to this object are stopped here and
 * passed to the animation controller. HandleUpgrade is where a valid pick sets UpgradeTo, plays a
 * sound, commits the model and sets Completed.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using solnerex.core.archetypes;
using solnerex.core.events;
using solnerex.core.ids;
using hydra.cardProgression.messages.incoming;
using solnerex.core;
using solnerex.core.session;
using solnerex.core.account;
using cardinal.cards.data;
using cardinal.src.account;
using hydra.cardProgression.messages.outgoing;
using System;
using solnerex.core.commands;
using cardinal.match.effects;
using UnityEngine.UI;
using solnerex.core.data;
using solnerex.core.data.composition;
using cardinal.src.ui;
using solnerex.core.data.providers;
using cardinal.src.audio;

namespace cardinal.src.cardProgression
{
	[RequireComponent(typeof(CardProgressionAnimationController))]
	public class CardProgressionStep2 : VersionedSubscriber<CardProgressionReturnData>, IPrefabProvider<ArchetypeComponent>
	{
		[SerializeField]
		private string selectSound = "LevelupSelectCard";

		[SerializeField]
		private CardViewProvider prefab;

		readonly List<ArchetypeComponent> step2Options = new List<ArchetypeComponent>();
		readonly List<CardViewProvider> createdRenderers = new List<CardViewProvider>();

		private CardProgressionSelectData selectData;

		[SerializeField]
		GameObject cardA;
		[SerializeField]
		GameObject cardB;

		[SerializeField]
		bool soundFollowsTransform;

		public bool Completed
		{
			get
			{
				return _completed;
			}
		}

		private bool _completed;

		CardProgressionAnimationController animationController;

		#region Unity Event Functions

		protected override void start()
		{
			base.start ();
			transform.AddListener<CardClicked> (this.handleCardClick); 
			this.animationController = gameObject.GetComponent<CardProgressionAnimationController>();
		}

		protected override void onDestroy()
		{
			base.onDestroy();
			
			transform.RemoveListener<CardClicked>(handleCardClick);
		}
		
		#endregion
		
		void handleCardClick(CardClicked evt)
		{
			// Stopping bubbling keeps the click from reaching handlers further up the hierarchy.
			evt.StopBubbling();

			this.animationController.Step2Clicked(evt.Card.GetOne<ArchetypeComponent>());
		}
		
		public void HandleUpgrade(ArchetypeComponent card)
		{
			// The offer must have an entry for UpgradeFrom. The pick must be one of its options,
			// must differ from the current UpgradeTo and must come before commit.
			ReadOnlyCollection<ArchetypeComponent> av = this.selectData.Offer[this.model.UpgradeFrom];
			if (av.Contains(card) && model.UpgradeTo != card && !model.Committed)
			{
				this.model.UpgradeTo = card;
				if (soundFollowsTransform)
				{
					AudioUtil.Play(selectSound, transform);
				}
				else
				{
					AudioUtil.Play(selectSound, transform.position);
				}

				this.model.Commit();
				_completed = true;
			}
		}

		protected override void modelChanged()
		{
			base.modelChanged();
			
			selectData = data.GetOne<CardProgressionSelectData>();
		}

		/// <summary>
		/// Nothing here reacts to model changes; the work happens in MakeChoiceCards and
		/// HandleUpgrade.
		/// </summary>
		protected override void dirtyUpdate()
		{		
		}


		public void MakeChoiceCards()
		{
			// Renderers from an earlier call are destroyed first, so calling this again does not
			// stack cards.
			for (int i = 0; i < createdRenderers.Count; ++i)
			{
				Destroy(createdRenderers[i].gameObject);
			}
			createdRenderers.Clear();

			if(this.model.UpgradeFrom != null)
			{
				step2Options.Clear();
				step2Options.AddRange(this.selectData.Offer[this.model.UpgradeFrom]);

				// Option i goes under anchor i: the first option under cardA and the second under
				// cardB.
				GameObject[] anchors = new GameObject[]{cardA, cardB};

				for (int i = 0; i < step2Options.Count; ++i)
				{
					CardViewProvider renderer = GameObjectUtil.Instantiate<CardViewProvider>(prefab, anchors[i].transform);
					renderer.Data = step2Options.ElementAt(i);
					createdRenderers.Add(renderer);
				}
			}
			else
			{
				step2Options.Clear();
			}
		}
		/// <summary>
		/// Every datum gets the same card prefab.
		/// </summary>
		public IView<ArchetypeComponent> GetPrefab(ArchetypeComponent datum)
		{
			return prefab;
		}
	}
}
