using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Ray casts from a camera through a screen position, nearest hit first. These go straight to
/// the physics, without asking any IOverrideMouseManager.
/// </summary>
public static class RayUtil {

	public static void RaycastAllSortedIgnoreOverride(Camera cam, Vector3 screenPosition, List<RaycastHit> hits) {
		RaycastAllSortedIgnoreOverride(cam, screenPosition, ~0, hits);
	}

	/// <summary>
	/// Adds the hits on the layers of layerMask within the camera's clip depth (far minus near).
	/// </summary>
	public static void RaycastAllSortedIgnoreOverride(Camera cam, Vector3 screenPosition, LayerMask layerMask, List<RaycastHit> hits) {
		RaycastHit[] all = Physics.RaycastAll(cam.ScreenPointToRay(screenPosition), cam.farClipPlane - cam.nearClipPlane, layerMask);
		System.Array.Sort(all, (a, b) => a.distance.CompareTo(b.distance));
		hits.AddRange(all);
	}

	/// <summary>
	/// The hits through every active camera at a screen position, nearest first.
	/// </summary>
	public static MouseManager.Collisions RacastQueryInAllCameras(Vector3 screenPosition) {
		var result = new MouseManager.Collisions();
		foreach (Camera cam in Object.FindObjectsOfType<Camera>()) {
			if (!cam.isActiveAndEnabled) {
				continue;
			}
			foreach (RaycastHit hit in Physics.RaycastAll(cam.ScreenPointToRay(screenPosition))) {
				result.Data.Add(new CameraRaycastHit(cam, hit));
			}
		}
		result.Data.Sort((a, b) => a.Hit.distance.CompareTo(b.Hit.distance));
		return result;
	}

	/// <summary>
	/// Adds the hits through every active camera at a screen position to hits, nearest first when
	/// sorted.
	/// </summary>
	public static void RacastQueryInAllCameras(Vector3 screenPosition, bool sorted, List<CameraRaycastHit> hits) {
		foreach (Camera cam in Object.FindObjectsOfType<Camera>()) {
			if (!cam.isActiveAndEnabled) {
				continue;
			}
			foreach (RaycastHit hit in Physics.RaycastAll(cam.ScreenPointToRay(screenPosition))) {
				hits.Add(new CameraRaycastHit(cam, hit));
			}
		}
		if (sorted) {
			hits.Sort((a, b) => a.Hit.distance.CompareTo(b.Hit.distance));
		}
	}
}
