/*
 * Places objects by their BoxCollider centre and turns a layout item's position into a scroll
 * fraction per axis, clamped to 0..1. A missing BoxCollider counts as centre zero, and the local
 * centre is scaled by localScale, so CenterColliderAtLocal and LocalPositionOfCollider undo each
 * other; GlobalPositionOfCollider uses TransformPoint instead.
 */
using solnerex.core.data.composition;
using solnerex.core.layout;
using solnerex.core.rendererManagement;
using UnityEngine;

namespace hydra 
{
	public static class HydraLayoutUtil
	{
		public static void CenterColliderAtLocal(GameObject gameObject, Vector3 center)
		{
			gameObject.transform.localPosition = center - ScaledLocalPositionOfCollider(gameObject);
		}
		
		private static Vector3 ColliderCenter(GameObject gameObject)
		{
			var collider = gameObject.GetComponent<BoxCollider>();
			return collider == null ? Vector3.zero : collider.center;
		}

		public static Vector3 LocalPositionOfCollider(GameObject gameObject)
		{
			return gameObject.transform.localPosition + ScaledLocalPositionOfCollider(gameObject);
		}

		private static Vector3 ScaledLocalPositionOfCollider(GameObject gameObject)
		{
			var localCenter = ColliderCenter(gameObject);
			return Vector3.Scale(gameObject.transform.localScale, localCenter);
		}

		public static Vector3 GlobalPositionOfCollider(GameObject gameObject)
		{
			var localCenter = ColliderCenter(gameObject);
			var globalCenter = gameObject.transform.TransformPoint(localCenter);
			return globalCenter;
		}

		public static Vector2 GetItemIndexScroll(ScrollArea area, LayoutArea layout, int index)
		{
			return GetItemIndexScroll(area.ViewportSize, layout.GetLayout(), layout.Bounds, index);
		}

		public static Vector2 GetItemIndexScroll(Vector2 viewportSize, ILayout layout, Bounds layoutBounds, int index)
		{
			var scroll = Vector2.zero;

			// With no items the scroll stays zero; an out-of-range index is clamped, so 7 with
			// three items picks the last and -2 picks the first.
			if(layout.Items.Count > 0)
			{
				// scroll to the correct item
				index = Mathf.Clamp (index, 0, layout.Items.Count-1);

				var itemPosition = layout.Transforms[index].position;
				var itemBounds = layout.Items[index];

				scroll = GetItemScroll(viewportSize, layoutBounds.size, layoutBounds.center, itemPosition, itemBounds.center);
			}

			return scroll;
		}

		public static Vector2 GetItemScroll(Vector2 viewportSize, Vector2 layoutSize, Vector2 layoutOffset, Vector2 itemPosition, Vector2 itemCenter)
		{
			var scroll = Vector2.zero;

			scroll.x = getItemScroll(itemPosition.x, itemCenter.x, layoutSize.x, layoutOffset.x, viewportSize.x);
			// The y fraction is inverted, so the higher an item sits in the layout, the smaller
			// its returned y.
			scroll.y = 1f - getItemScroll(itemPosition.y, itemCenter.y, layoutSize.y, layoutOffset.y, viewportSize.y);

			return scroll;
		}

		private static float getItemScroll(float itemPosition, float itemOffset, float layoutSize, float layoutOffset, float viewportSize)
		{
			float scroll;

			if(layoutSize == 0.0f || viewportSize == 0.0f || viewportSize >= layoutSize)
			{
				scroll = 0.0f;
			}
			else
			{
				var scrollArea = layoutSize - viewportSize;
				var pos = (itemPosition - layoutOffset) + itemOffset;

				// With the bounds centre as layoutOffset, as GetItemIndexScroll passes it, the
				// layout middle maps to 0.5: layout 10 and viewport 4 give scrollArea 6, so pos 0
				// gives 3/6 = 0.5, pos 3 gives 1, pos -3 gives 0, and pos 5 is clamped to 1.
				scroll = (pos + (scrollArea * 0.5f)) / scrollArea;
			}

			return Mathf.Clamp01(scroll);
		}
	}
}
