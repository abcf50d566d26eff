/*
 * Shows a promo code in a read-only input field, so the text can be selected but not edited. The
 * field stays empty until a model arrives.
 */
using cardinal.src.crossMarketing.data;
using solnerex.core.data.composition;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.crossMarketing.render {
	[RequireComponent(typeof(InputField))]
	public class PromoCodeDisplay : Subscriber<PromoCodeData> {
		private InputField input;

		public PromoCodeDisplay() {
		}

		private void Awake() {
			GameObjectUtil.GetComponentOrThrow(this, out input);
			input.text = string.Empty;
			input.readOnly = true;
		}

		protected override void modelChanged() {
			base.modelChanged();
			input.text = model.Code;
		}
	}
}
