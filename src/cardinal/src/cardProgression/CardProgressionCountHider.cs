/*
 * Deactivates this Text's GameObject when the offer's first entry has exactly one choice, and
 * never reactivates it for later models.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.cardProgression {
	[RequireComponent(typeof(Text))]
	class CardProgressionCountHider : Subscriber<CardProgressionSelectData>{

		Text text;

		void Awake() {
			text = GetComponent<Text>();
		}

		protected override void modelChanged() {
			var choices = model.Offer.Values.ElementAt(0).ToArray();
			int numChoices = choices.Count();
			if(numChoices == 1) {
				text.gameObject.SetActive(false);
			}
		}
	}
}
