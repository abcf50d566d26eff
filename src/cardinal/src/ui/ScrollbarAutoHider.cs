/*
 * Shows a ScrollRect's scrollbars only when they are needed. Each frame, a bar is active only
 * while the content's height or width exceeds this rect's.
 */
using UnityEngine;
using UI = UnityEngine.UI;

namespace cardinal.src.ui {
	[RequireComponent(typeof(UI.ScrollRect))]
	[RequireComponent(typeof(RectTransform))]
	public class ScrollbarAutoHider : MonoBehaviour {
		private UI.ScrollRect scroll = null;
		private RectTransform rt = null;

		private void Awake () {
			this.scroll = this.gameObject.GetComponentOrThrow<UI.ScrollRect>();
			this.rt = this.gameObject.GetComponentOrThrow<RectTransform>();
			// Both bars start hidden, so they stay off until the first Update measures the
			// content; a bar slot that is not assigned is ignored.
			this.setBar(scroll.verticalScrollbar, false);
			this.setBar(scroll.horizontalScrollbar, false);
		}

		private void setBar(UI.Scrollbar bar, bool value) {
			if(bar != null) {
				bar.gameObject.SetActive(value);
			}
		}

		private void Update() {
			this.setBar(scroll.verticalScrollbar, scroll.content.rect.height > this.rt.rect.height);
			this.setBar(scroll.horizontalScrollbar, scroll.content.rect.width > this.rt.rect.width);
		}
	}
}
