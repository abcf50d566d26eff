/*
 * Timer label that writes the base class's text into the required FreeType text area, which is
 * cleared in Awake.
 */
using UnityEngine;

namespace cardinal.src.adventure {
	[RequireComponent(typeof(FreeTypePluginTextArea))]
	public class ChaosArenaTimerFreetype : ChaosArenaTimerLabel {

		private FreeTypePluginTextArea label;
		
		private void Awake () {
			GameObjectUtil.GetComponentOrThrow (this, out label);
			setText(string.Empty);
		}

		protected override void setText (string text) {
			label.Text = text;
		}
	}
}
