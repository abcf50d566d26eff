/*
 * Moves a ViewportScroll by one viewport-sized step and reports whether such a step is possible in
 * a given direction. Scroll is a normalised 0 to 1 value per axis.
 */
using solnerex.core;
using solnerex.core.viewport;

using UnityEngine;

namespace cardinal.src.ui {
	[RequireComponent(typeof(ViewportScroll))]
	public class ViewportPaging : MonoBehaviour {
		private ViewportScroll scrollArea;

		void Awake() {
			scrollArea = GameObjectUtil.GetComponentOrThrow<ViewportScroll>(gameObject);
		}

		public void Page(AxisXY axis, bool increase) {
			float contentsSize = AxisUtil.GetAxis(scrollArea.ContentsSize, axis);

			if(contentsSize > 0f) {
				float viewportSize = AxisUtil.GetAxis(scrollArea.ViewportSize, axis);
				float totalScrollize = contentsSize - viewportSize;

				if(totalScrollize > 0f) {
					// Scroll is a fraction of the scrollable range, so one page is viewport over
					// range: contents 1000 and viewport 250 give 250/750, about 0.33 per page, and
					// the sum is then clamped.
					float scrollPageSize = (viewportSize / totalScrollize) * (increase ? 1 : -1);
					scrollArea.Scroll = (scrollArea.Scroll + AxisUtil.AxisAsVector2(axis, scrollPageSize)).Clamp01();
				}
			}
		}

		public bool CanPage(AxisXY axis, bool increase) {
			if(scrollArea == null) return false;

			float contentsSize = AxisUtil.GetAxis(scrollArea.ContentsSize, axis);
			float viewportSize = AxisUtil.GetAxis(scrollArea.ViewportSize, axis);

			// Contents that fit within the viewport cannot page either way.
			if(viewportSize >= contentsSize) return false;

			float scroll = AxisUtil.GetAxis(scrollArea.Scroll, axis);

			if(increase)
				return scroll < 1f;
			else
				return scroll > 0f;
		}
	}
}
