/*
 * Static rectangle helpers: two forward to MozUtil for canvas-space conversion, and the rest
 * compute bounding, containment and overlap directly.
 */
using UnityEngine;
using solnerex.core.ui.moz;

namespace cardinal.src.ui
{
	public static class RectUtil
	{
		public static Rect GetCanvasRect(MonoBounds bounds, Canvas canvas) {
			return MozUtil.GetCanvasRect(bounds, canvas);
		}

		public static Rect ScreenRectToCanvasRect(ScreenRect screenRect, Canvas canvas) {
			return MozUtil.ScreenRectToCanvasRect(screenRect, canvas);
		}

		/// <summary>
		/// The smallest rect holding every point.
		/// </summary>
		public static Rect GetRectFromPoints(System.Collections.Generic.IEnumerable<Vector2> points) {
			// The limits start at opposite extremes, so the first point sets all four.
			float xMin = float.MaxValue, yMin = float.MaxValue, xMax = float.MinValue, yMax = float.MinValue;
			foreach (var point in points) {
				xMin = Mathf.Min(xMin, point.x);
				yMin = Mathf.Min(yMin, point.y);
				xMax = Mathf.Max(xMax, point.x);
				yMax = Mathf.Max(yMax, point.y);
			}
			// Example: points (1,2) and (4,0) give x 1, y 0, width 3, height 2.
			return new Rect(xMin, yMin, xMax - xMin, yMax - yMin);
		}

		public static bool RectContainsRect(Rect outer, Rect inner) {
			// Shared edges count as inside, so a rect contains itself.
			return inner.xMin >= outer.xMin && inner.yMin >= outer.yMin && inner.xMax <= outer.xMax && inner.yMax <= outer.yMax;
		}

		/// <summary>
		/// The overlap of the two rects; empty (zero size) when they do not overlap.
		/// </summary>
		public static Rect GetIntersection(Rect a, Rect b) {
			// Example: (0,0,4,4) and (2,3,5,5) give (2,3,2,1). For rects that don't overlap, the
			// size clamps to zero while the position stays at the larger minimums.
			float xMin = Mathf.Max(a.xMin, b.xMin), yMin = Mathf.Max(a.yMin, b.yMin);
			return new Rect(xMin, yMin, Mathf.Max(0f, Mathf.Min(a.xMax, b.xMax) - xMin), Mathf.Max(0f, Mathf.Min(a.yMax, b.yMax) - yMin));
		}
	}
}
