using UnityEngine;

/// <summary>
/// A camera the mouse picks through: its hits under a screen position, and the transform that
/// stands as parent of what it shows.
/// </summary>
public interface IMousethroughCamera : IGameObject
{
	Transform VirtualParent { get; }

	Camera Camera { get; }

	RaycastHit[] GetMousethroughHits(Vector3 screenPosition);

	RaycastHit? GetBestHit(Vector3 screenPosition);
}
