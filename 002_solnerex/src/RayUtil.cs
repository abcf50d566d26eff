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
}
