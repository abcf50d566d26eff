using UnityEngine;

/// <summary>
/// A raycast hit together with the camera whose view ray found it.
/// </summary>
public struct CameraRaycastHit
{
	public readonly Camera Camera;

	public readonly RaycastHit Hit;

	public CameraRaycastHit(Camera camera, RaycastHit hit)
	{
		Camera = camera;
		Hit = hit;
	}
}
