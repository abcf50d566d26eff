/*
 * Writes the localized level at which a card family's perk is obtained into its Text.
 */
using cardinal.src.cardsScreen.data;
using solnerex.core.subscriptions;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

namespace cardinal.src.cardsScreen {
	[RequireComponent(typeof(Text))]
	class CardLevelPerkRenderer: VersionedSubscriber<CardFamilyData> {
		[SerializeField] string targetString = "collection.upgrade.investigation.title";

		private Text text;

		protected override void start() {
			this.text = this.GetComponent<Text>();
		}

		protected override void dirtyUpdate() {
			if (this.model.LevelObtainedAt > 0) {
				this.text.text = L.LT(targetString, this.model.LevelObtainedAt);
			} else {
				// A level of 0 or less removes the whole element rather than leaving empty text.
				Destroy(this.gameObject);
			}
		}
	}
}
