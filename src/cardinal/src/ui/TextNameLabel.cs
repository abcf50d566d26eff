/*
 * Shows the subscribed model's Name in a FreeTypePluginTextArea or, when none is present, in a
 * uGUI Text that is cleared in Awake. The dirtyUpdate override writes the name to whichever one
 * was found.
 */
using UZ = UnityEngine;
using UI = UnityEngine.UI;
using solnerex.core.data.composition;

namespace cardinal.src.ui {
	public class TextNameLabel : VersionedSubscriber<NameLookup> {
		UI.Text text;
		private FreeTypePluginTextArea freeTypeText;
		private bool isFreeType = false;

		void Awake() {
			this.freeTypeText = this.gameObject.GetComponent<FreeTypePluginTextArea>();
			if(this.freeTypeText != null) {
				this.isFreeType = true;
			} else {
				// With neither component present, GetComponentOrThrow is reached here.
				this.text = this.gameObject.GetComponentOrThrow<UI.Text>();
			this.text.text = null;
			}
		}

		protected override void dirtyUpdate () {
			if(this.isFreeType) {
				this.freeTypeText.Text = this.model.Name;
			} else {
				this.text.text = this.model.Name;
			}
		}
	}
}
