/*
 * Sets the bundle header text from the product's item count: exactly one uses singleLocKey, and
 * any other count uses multipleLocKey formatted with that count, so 3 items gives the multiple
 * string with 3.
 */
using solnerex.core.platform;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.store.ui {
	[RequireComponent(typeof(Text))]
	public class StoreBundleHeader : Subscriber<HydraProductData> {
		Text label;
		[SerializeField] string singleLocKey = string.Empty;
		[SerializeField] string multipleLocKey = string.Empty;

		private void Awake() {
			this.label = base.GetComponent<Text>();
		}

		protected override void modelChanged() {
			if(model.ItemCount == 1) {
				this.label.text = L.LT(singleLocKey);
			} else {
				this.label.text = L.LT(multipleLocKey, model.ItemCount);
			}
		}
	}
}
