/*
 * Renders one earned card reward. On a model change it takes the archetype at cardNumberDisplayed,
 * instantiates a SubscriptionProvider through creator, feeds it the archetype's composition and
 * lights the glow matching its rarity. A MozProviderSourceMarkup is added when the new provider
 * has no MozSourceMarkup.
 */
using cardinal.src.match;
using cardinal.src.rewards.data;
using cardinal.src.widgets;
using solnerex.core;
using solnerex.core.card;
using solnerex.core.ui.mortar;
using solnerex.core.ui.moz;
using solnerex.core.ui.moz.implementations;
using hydra.enums;
using Subscription;
using UnityEngine;

namespace cardinal.src.rewards.rendering {
	public class RewardCardRenderer : Subscriber<ArchetypesEarned> {
		[SerializeField]
		private TriggeredInstantiator creator;

		[SerializeField]
		private int cardNumberDisplayed = 1;

		[SerializeField]
		private GameObject glowUncommon;

		[SerializeField]
		private GameObject glowRare;

		[SerializeField]
		private GameObject glowEpic;

		private void Awake () {
			//default starts with uncommon glow = turn everything off.
			this.setRarity ( null );
		}

		protected override void modelChanged () {
			var archetype = this.model.GetArchetype ( this.cardNumberDisplayed );
			// A missing archetype leaves everything unchanged, including any earlier glow.
			if ( archetype != null ) {
				var subscriptionProvider = this.creator.Instantiate<SubscriptionProvider> ();
				subscriptionProvider.Data = archetype.Composition;

				setRarity ( archetype.GetOne<HydraRarityData> ().Value );

				if ( subscriptionProvider.gameObject.GetComponent<MozSourceMarkup> () == null ) {
					subscriptionProvider.gameObject.AddComponent<MozProviderSourceMarkup> ();
				}
			}
		}

		/// <summary>
		/// Only Uncommon, Rare and Epic map to a glow; null or any other rarity turns all three
		/// off, and glow fields left unassigned are skipped.
		/// </summary>
		private void setRarity ( Rarities? value ) {
			GameObject active = null;
			if ( value.HasValue ) {
				switch ( value.Value ) {
					case Rarities.Uncommon:
						active = this.glowUncommon;
						break;
					case Rarities.Rare:
						active = this.glowRare;
						break;
					case Rarities.Epic:
						active = this.glowEpic;
						break;
				}
			}

			this.setActive ( this.glowUncommon, active );
			this.setActive ( this.glowRare, active );
			this.setActive ( this.glowEpic, active );
		}

		private void setActive ( GameObject obj, GameObject active ) {
			if ( obj != null ) {
				obj.SetActive ( obj == active );
			}
		}
	}
}
