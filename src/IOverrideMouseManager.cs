using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Replaces the mouse manager's own picking for its camera.
/// </summary>
public interface IOverrideMouseManager : IGameObject
{
	void GetHits(Vector3 screenPosition, List<RaycastHit> hits);

	CameraRaycastHit? GetBestHit(Vector3 screenPosition);
}
