/*
 * Shows an earned amount as text. Two inspector flags can hide amounts of exactly 0 or 1; every
 * other value is always shown. The text starts empty until a model arrives.
 */
namespace cardinal.src.rewards.rendering {
	using data;
	using UnityEngine;
	using UnityEngine.UI;

	[RequireComponent(typeof(Text))]
	public class AmountEarnedSubscriber : Subscriber<AmountEarned> {

		Text text;
		[SerializeField] bool showIfZero = true;
		[SerializeField] bool showIfOne = true;

		protected override void start() {
			text = GetComponent<Text>();
			text.text = string.Empty;
		}

		/// <summary>
		/// For example, with showIfOne off, an amount of 1 shows an empty label and 2 shows "2".
		/// </summary>
		protected override void modelChanged() {
			bool show;
			if (model.Value == 0) {
				show = showIfZero;
			} else if (model.Value == 1) {
				show = showIfOne;
			} else {
				show = true;
			}

			text.text = show ? model.Value.ToString() : string.Empty;
		}
	}
}
