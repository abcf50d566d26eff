using UnityEngine;

namespace solnerex.core.viewport {
	/// <summary>
	/// Scrolls contents inside a viewport. Scroll runs from 0 to 1 on each axis (0 is the left and
	/// top edge of the contents); it places the contents so that part shows in the viewport.
	/// </summary>
	public class ViewportScroll : MonoBehaviour {
		[SerializeField]
		private VersionedViewport viewport = null;
		[SerializeField]
		private RectTransform contents = null;

		private Vector2 scroll;

		public Vector2 ContentsSize {
			get { return contents.rect.size; }
		}

		public Vector2 ViewportSize {
			get { return viewport.Size; }
		}

		public Vector2 Scroll {
			get {
				return scroll;
			}
			set {
				scroll = value.Clamp01();
				// Only the part of the contents larger than the viewport can scroll.
				Vector2 range = ContentsSize - ViewportSize;
				contents.anchoredPosition = new Vector2(-Mathf.Max(range.x, 0f) * scroll.x, Mathf.Max(range.y, 0f) * scroll.y);
			}
		}
	}
}
