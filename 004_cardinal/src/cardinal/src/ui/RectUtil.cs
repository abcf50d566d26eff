using UnityEngine;
using solnerex.core.ui.moz;

namespace cardinal.src.ui
{
	/// <summary>
	/// Both methods forward to MozUtil unchanged.
	/// </summary>
	public static class RectUtil
	{
		public static Rect GetCanvasRect(MonoBounds bounds, Canvas canvas) {
			return MozUtil.GetCanvasRect(bounds, canvas);
		}

		public static Rect ScreenRectToCanvasRect(ScreenRect screenRect, Canvas canvas) {
			return MozUtil.ScreenRectToCanvasRect(screenRect, canvas);
		}
	}
}
