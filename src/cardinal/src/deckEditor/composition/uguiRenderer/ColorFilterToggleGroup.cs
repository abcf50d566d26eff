/*
 * Gathers the ColorFilterToggle components on this GameObject at start, makes this group their
 * owner, and has each refresh its filter whenever the color tab data becomes dirty.
 */
using cardinal.src.cardsScreen.paging;
using UnityEngine;

namespace cardinal.src.deckEditor.composition.uguiRenderer {
	public class ColorFilterToggleGroup : VersionedSubscriber<ColorTabData> {
		ColorFilterToggle[] colorFilterToggles;

		protected override void start() {
			base.start();
			this.colorFilterToggles = GetComponents<ColorFilterToggle>();
			foreach (var colorFilterToggle in colorFilterToggles) {
				if (colorFilterToggle != null) {
					if (colorFilterToggle.group != null) {
						// A toggle already in another group is warned about but still moved into
						// this one.
						Debug.LogWarning("Adding a ColorFilterToggle that already belongs to a group.", this);
					}
					colorFilterToggle.group = this;
				}
			}
		}

		protected override void dirtyUpdate() {
			foreach (var colorFilterToggle in colorFilterToggles) {
				if (colorFilterToggle != null) {
					colorFilterToggle.UpdateFilter();
				}
			}
		}
	}
}
