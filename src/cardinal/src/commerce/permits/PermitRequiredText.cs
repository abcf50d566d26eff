/*
 * Shows the permit explanation in a Text label while permission is missing, and empties the label
 * when permission is held or there is no explanation.
 */
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.commerce.permits {
	[RequireComponent(typeof(Text))]
	public class PermitRequiredText : VersionedSubscriber<CraftingPermits> {
		private Text label;

		public PermitRequiredText() {
		}

		void Awake() {
			GameObjectUtil.GetComponentOrThrow(this, out label);
			label.text = string.Empty;
		}

		protected override void dirtyUpdate() {
			if (model.HasPermission || model.Explanation == null) {
				label.text = string.Empty;
			}
			else {
				label.text = (string)model.Explanation;
			}
		}
	}
}
