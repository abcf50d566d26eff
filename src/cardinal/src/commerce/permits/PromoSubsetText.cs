/*
 * Shows a card set's subset name in a Text label; the label is empty at wake and whenever the
 * subset is null.
 */
using cardinal.src.card;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.commerce.permits {
	[RequireComponent(typeof(Text))]
	public class PromoSubsetText : VersionedSubscriber<HydraCardSetData> {
		private Text label;

		public PromoSubsetText() {
		}

		void Awake() {
			GameObjectUtil.GetComponentOrThrow(this, out label);
			label.text = string.Empty;
		}

		protected override void dirtyUpdate() {
			label.text = model.Subset ?? string.Empty;
		}
	}
}
