using UnityEngine;

using solnerex.core.data.composition;

namespace solnerex.core.ui.moz
{
	/// <summary>
	/// Marks an object as something the Moz can be shown for. Its screen rect is the screen area
	/// that its bounds cover as the main camera sees them; without bounds, the point it stands on.
	/// Disabling the markup stops the Moz for it.
	/// </summary>
	public abstract class MozSourceMarkup : MonoBehaviour, IMozSource
	{
		public abstract DataComposition SourceData { get; }

		public ScreenRect GetCurrentScreenRect()
		{
			var bounds = GetComponentInChildren<MonoBounds>();
			var camera = Camera.main;
			if (bounds == null || camera == null)
			{
				Vector2 point = camera == null ? (Vector2)transform.position : (Vector2)camera.WorldToScreenPoint(transform.position);
				return new ScreenRect(point.x, point.y, 0f, 0f);
			}

			Bounds world = bounds.Bounds;
			Vector2 min = new Vector2(float.MaxValue, float.MaxValue);
			Vector2 max = new Vector2(float.MinValue, float.MinValue);
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = world.center + Vector3.Scale(world.extents,
					new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
				Vector2 screen = camera.WorldToScreenPoint(corner);
				min = new Vector2(Mathf.Min(min.x, screen.x), Mathf.Min(min.y, screen.y));
				max = new Vector2(Mathf.Max(max.x, screen.x), Mathf.Max(max.y, screen.y));
			}
			return new ScreenRect(min.x, min.y, max.x - min.x, max.y - min.y);
		}
	}
}
