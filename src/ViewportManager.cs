using UnityEngine;

/// <summary>
/// Makes the cameras of viewports, each on a GameObject of its own.
/// </summary>
public static class ViewportManager {

	/// <summary>
	/// An orthographic camera that sees depth units ahead of it.
	/// </summary>
	public static T CreateCamera<T>(float depth) where T : ViewportCamera {
		T cam = create<T>();
		cam.Camera.orthographic = true;
		cam.Camera.nearClipPlane = 0;
		cam.Camera.farClipPlane = depth;
		return cam;
	}

	/// <summary>
	/// A perspective camera; the arguments go field of view, far plane, near plane.
	/// </summary>
	public static T CreateCamera<T>(float fieldOfView, float farClipPlane, float nearClipPlane) where T : ViewportCamera {
		T cam = create<T>();
		cam.Camera.orthographic = false;
		cam.Camera.fieldOfView = fieldOfView;
		cam.Camera.farClipPlane = farClipPlane;
		cam.Camera.nearClipPlane = nearClipPlane;
		return cam;
	}

	/// <summary>
	/// An orthographic camera on a GameObject of its own.
	/// </summary>
	public static Camera CreateOrtho(float orthographicSize, float nearClipPlane, float farClipPlane) {
		Camera cam = createCamera(true, nearClipPlane, farClipPlane);
		cam.orthographicSize = orthographicSize;
		return cam;
	}

	/// <summary>
	/// A perspective camera on a GameObject of its own.
	/// </summary>
	public static Camera CreatePerspective(float fieldOfView, float nearClipPlane, float farClipPlane) {
		Camera cam = createCamera(false, nearClipPlane, farClipPlane);
		cam.fieldOfView = fieldOfView;
		return cam;
	}

	private static Camera createCamera(bool orthographic, float nearClipPlane, float farClipPlane) {
		Camera cam = new GameObject("ViewportCamera", typeof(Camera)).GetComponent<Camera>();
		cam.orthographic = orthographic;
		cam.nearClipPlane = nearClipPlane;
		cam.farClipPlane = farClipPlane;
		return cam;
	}

	private static T create<T>() where T : ViewportCamera {
		GameObject go = new GameObject(typeof(T).Name, typeof(Camera));
		return go.AddComponent<T>();
	}
}
