using UnityEngine;

/// <summary>
/// A snapshot of a transform's place in the world, to tell later whether it has moved, or to put
/// a transform there.
/// </summary>
public struct GlobalTransform
{
	public Vector3 position;

	public Quaternion rotation;

	public Vector3 scale;

	public GlobalTransform(Transform transform)
	{
		position = transform.position;
		rotation = transform.rotation;
		scale = transform.lossyScale;
	}

	public GlobalTransform(Vector3 position, Vector3 scale, Quaternion rotation)
	{
		this.position = position;
		this.scale = scale;
		this.rotation = rotation;
	}

	public static GlobalTransform IdentityTransform
	{
		get { return new GlobalTransform(Vector3.zero, Vector3.one, Quaternion.identity); }
	}

	public bool Equals(Transform transform)
	{
		return position == transform.position && rotation == transform.rotation && scale == transform.lossyScale;
	}

	/// <summary>
	/// Puts the transform here in the world; its local scale is chosen so its world scale is this
	/// scale.
	/// </summary>
	public void ApplyToTransform(Transform transform)
	{
		transform.position = position;
		transform.rotation = rotation;
		transform.localScale = transform.parent == null ? scale : divide(scale, transform.parent.lossyScale);
	}

	/// <summary>
	/// This place relative to the given parent.
	/// </summary>
	public LocalTransform ToLocal(Transform parent)
	{
		return new LocalTransform(parent.InverseTransformPoint(position), divide(scale, parent.lossyScale), Quaternion.Inverse(parent.rotation) * rotation);
	}

	public static GlobalTransform Lerp(GlobalTransform from, GlobalTransform to, float t)
	{
		return new GlobalTransform(Vector3.Lerp(from.position, to.position, t), Vector3.Lerp(from.scale, to.scale, t), Quaternion.Lerp(from.rotation, to.rotation, t));
	}

	private static Vector3 divide(Vector3 a, Vector3 b)
	{
		return new Vector3(a.x / b.x, a.y / b.y, a.z / b.z);
	}
}
