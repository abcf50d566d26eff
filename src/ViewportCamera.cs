using UnityEngine;

/// <summary>
/// The camera behind a Viewport. The mouse picks through the viewport into what this camera sees,
/// and the viewport stands as the parent of that content.
/// </summary>
public abstract class ViewportCamera : MousethroughCamera {

	public Viewport Viewport;

	public Camera Camera {
		get {
			return GetComponent<Camera>();
		}
	}

	protected override Transform virtualParent {
		get {
			return Viewport != null ? Viewport.transform : null;
		}
	}
}
