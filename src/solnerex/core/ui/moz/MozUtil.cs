using UnityEngine;

namespace solnerex.core.ui.moz
{
	/// <summary>
	/// Conversions between screen space and the space of a screen-filling canvas, whose origin is the
	/// middle of the screen and whose units are screen pixels divided by the canvas' scale factor.
	/// </summary>
	public static class MozUtil
	{
		public static Vector2 ScreenPointToCanvasPoint(Vector2 screenPoint, Canvas canvas)
		{
			Vector2 screenCenter = new Vector2(Screen.width, Screen.height) * 0.5f;
			return (screenPoint - screenCenter) / canvas.scaleFactor;
		}

		public static Rect ScreenRectToCanvasRect(ScreenRect screenRect, Canvas canvas)
		{
			Vector2 min = ScreenPointToCanvasPoint(new Vector2(screenRect.Left, screenRect.Bottom), canvas);
			return new Rect(min, screenRect.Size / canvas.scaleFactor);
		}

		/// <summary>
		/// The canvas area covered, as seen by the main camera, by the world bounds.
		/// </summary>
		public static Rect GetCanvasRect(MonoBounds bounds, Canvas canvas)
		{
			Bounds world = bounds.Bounds;
			Vector2 min = new Vector2(float.MaxValue, float.MaxValue);
			Vector2 max = new Vector2(float.MinValue, float.MinValue);
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = world.center + Vector3.Scale(world.extents,
					new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
				Vector2 screen = Camera.main.WorldToScreenPoint(corner);
				min = new Vector2(Mathf.Min(min.x, screen.x), Mathf.Min(min.y, screen.y));
				max = new Vector2(Mathf.Max(max.x, screen.x), Mathf.Max(max.y, screen.y));
			}
			return ScreenRectToCanvasRect(new ScreenRect(min.x, min.y, max.x - min.x, max.y - min.y), canvas);
		}

		/// <summary>
		/// The screen area covered by bounds in a canvas content's local space, placed by the given
		/// transform relative to the content's root and scaled, when that root sits at the screen
		/// position.
		/// </summary>
		public static ScreenRect GetScreenRectForCanvasBoundsAtRootScreenPosition(Vector2 rootScreenPosition, Bounds bounds, GlobalTransform transform, Canvas canvas, float scale)
		{
			Vector2 min = new Vector2(float.MaxValue, float.MaxValue);
			Vector2 max = new Vector2(float.MinValue, float.MinValue);
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = bounds.center + Vector3.Scale(bounds.extents,
					new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
				Vector3 placed = (transform.position + transform.rotation * Vector3.Scale(transform.scale, corner)) * scale;
				Vector2 screen = rootScreenPosition + new Vector2(placed.x, placed.y) * canvas.scaleFactor;
				min = new Vector2(Mathf.Min(min.x, screen.x), Mathf.Min(min.y, screen.y));
				max = new Vector2(Mathf.Max(max.x, screen.x), Mathf.Max(max.y, screen.y));
			}
			return new ScreenRect(min.x, min.y, max.x - min.x, max.y - min.y);
		}

		/// <summary>
		/// Moves the transform so that it stands at the screen point on the canvas.
		/// </summary>
		public static void PlaceAtScreenPoint(Transform transform, Vector2 screenPoint, Canvas canvas)
		{
			transform.position = canvas.transform.TransformPoint(ScreenPointToCanvasPoint(screenPoint, canvas));
		}

		/// <summary>
		/// The screen area the rect would cover if the root that holds it stood at the screen
		/// position; without a rect, the bare point.
		/// </summary>
		public static ScreenRect GetScreenRectForRectAtRootScreenPosition(Vector2 rootScreenPosition, RectTransform rect, Transform root, Canvas canvas)
		{
			if (rect == null)
			{
				return new ScreenRect(rootScreenPosition.x, rootScreenPosition.y, 0f, 0f);
			}

			Rect local = rect.rect;
			Vector3 offset = canvas.transform.InverseTransformPoint(rect.position) - canvas.transform.InverseTransformPoint(root.position);
			var placement = new GlobalTransform(offset, Vector3.one, Quaternion.identity);
			return GetScreenRectForCanvasBoundsAtRootScreenPosition(rootScreenPosition, new Bounds(local.center, local.size), placement, canvas, 1f);
		}
	}
}
