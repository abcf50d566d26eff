using UnityEngine;

/// <summary>
/// An orthographic viewport camera over scrolled content. Each frame it shows a Viewport.Size
/// part of the content's bounds (ScrollableBounds, else ScrollableArea's size centred on its
/// origin), placed by the viewport's Scroll; content smaller than the viewport is placed by
/// ScrollAreaAnchor instead.
/// </summary>
public class OrthoScrollCamera : ViewportCamera {

	public MonoBounds ScrollableBounds;

	public IDWDElement ScrollableArea;

	protected virtual void LateUpdate() {
		Transform content;
		Bounds bounds;
		if (ScrollableBounds != null) {
			content = ScrollableBounds.transform;
			bounds = ScrollableBounds.Bounds;
		}
		else if (ScrollableArea.Exists()) {
			content = ScrollableArea.transform;
			bounds = new Bounds(Vector3.zero, ScrollableArea.Size);
		}
		else {
			return;
		}
		if (Viewport == null) {
			return;
		}

		Vector2 view = Viewport.Size;
		Vector2 scroll = Viewport.Scroll;
		TextAnchor anchor = Viewport.ScrollAreaAnchor;
		int column = (int)anchor % 3;
		int row = (int)anchor / 3;

		Vector3 centre = bounds.center;
		// Left to right; with content 400 wide, a view 200 wide and scroll 0.5, the centre is at 0.
		if (bounds.size.x > view.x) {
			centre.x = bounds.min.x + view.x / 2 + scroll.x * (bounds.size.x - view.x);
		}
		else {
			centre.x = bounds.min.x + view.x / 2 - column * (view.x - bounds.size.x) / 2;
		}
		// Top to bottom: scroll 0 shows the top edge.
		if (bounds.size.y > view.y) {
			centre.y = bounds.max.y - view.y / 2 - scroll.y * (bounds.size.y - view.y);
		}
		else {
			centre.y = bounds.max.y - view.y / 2 + row * (view.y - bounds.size.y) / 2;
		}

		Camera.orthographicSize = view.y / 2;
		transform.rotation = content.rotation;
		transform.position = content.TransformPoint(centre) - transform.forward * (Camera.farClipPlane / 2);
	}
}
