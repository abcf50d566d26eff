using UnityEngine;

/// <summary>
/// A snapshot of a transform's place in the world, to tell later whether it has moved.
/// </summary>
public struct GlobalTransform
{
	public readonly Vector3 Position;

	public readonly Quaternion Rotation;

	public readonly Vector3 Scale;

	public GlobalTransform(Transform transform)
	{
		Position = transform.position;
		Rotation = transform.rotation;
		Scale = transform.lossyScale;
	}

	public bool Equals(Transform transform)
	{
		return Position == transform.position && Rotation == transform.rotation && Scale == transform.lossyScale;
	}
}
