/*
 * Sets two image fill amounts to the mana Max and Current as fractions of maxCapacity. For
 * example, Max 7 with capacity 12 fills 7/12 ≈ 0.58. Negative and null values show 0, values above
 * capacity show full, and a capacity of zero or less empties both.
 */
using solnerex.core;
using solnerex.core.data.readonlyWrappers;
using solnerex.core.rendererManagement.configData;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.match.UI {
	public class ManaFills : VersionedSubscriber<HydraMana> {
		[SerializeField]
		private Image maxFill;

		[SerializeField]
		private Image currentFill;

		[SerializeField]
		private int maxCapacity = 12;

		private void Awake () {
			this.maxFill.fillAmount = 0f;
			this.currentFill.fillAmount = 0f;
		}

		protected override void dirtyUpdate () {
			if ( this.maxCapacity <= 0 ) {
				this.maxFill.fillAmount = 0f;
				this.currentFill.fillAmount = 0f;
			} else {
				var max = Mathf.Max ( 0, this.model.Max ?? 0 );
				var current = Mathf.Max ( 0, this.model.Current ?? 0 );
				this.maxFill.fillAmount = Mathf.Clamp01 ( (float) max / this.maxCapacity );
				this.currentFill.fillAmount = Mathf.Clamp01 ( (float) current / this.maxCapacity );
			}
		}
	}
}
