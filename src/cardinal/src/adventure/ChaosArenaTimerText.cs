/*
 * Timer label that writes the base class's text into the required UI Text component, which is
 * cleared in Awake.
 */
using UI = UnityEngine.UI;

namespace cardinal.src.adventure {
	[UnityEngine.RequireComponent(typeof(UI.Text))]
	public class ChaosArenaTimerText : ChaosArenaTimerLabel {

		private UI.Text label;

		private void Awake () {
			GameObjectUtil.GetComponentOrThrow(this, out label);
			setText(string.Empty);
		}

		protected override void setText (string text) {
			label.text = text;
		}
	}
}
