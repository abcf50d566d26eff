using UnityEngine;

/// <summary>
/// A place relative to a parent transform: where an item of a layout sits in its area.
/// </summary>
public struct LocalTransform
{
	public Vector3 position;

	public Quaternion rotation;

	public Vector3 scale;

	public LocalTransform(Vector3 position, Vector3 scale, Quaternion rotation)
	{
		this.position = position;
		this.scale = scale;
		this.rotation = rotation;
	}

	/// <summary>
	/// The transform's place relative to its parent.
	/// </summary>
	public LocalTransform(Transform transform)
	{
		position = transform.localPosition;
		scale = transform.localScale;
		rotation = transform.localRotation;
	}

	public static LocalTransform IdentityTransform
	{
		get
		{
			LocalTransform identity;
			identity.position = Vector3.zero;
			identity.rotation = Quaternion.identity;
			identity.scale = Vector3.one;
			return identity;
		}
	}

	/// <summary>
	/// Puts the transform here relative to its own parent.
	/// </summary>
	public void ApplyToTransform(Transform transform)
	{
		transform.localPosition = position;
		transform.localRotation = rotation;
		transform.localScale = scale;
	}

	/// <summary>
	/// This place in the world, taking it as relative to the given parent.
	/// </summary>
	public GlobalTransform ToGlobal(Transform parent)
	{
		return new GlobalTransform(parent.TransformPoint(position), Vector3.Scale(parent.lossyScale, scale), parent.rotation * rotation);
	}

	public static bool operator ==(LocalTransform a, LocalTransform b)
	{
		return a.position == b.position && a.rotation == b.rotation && a.scale == b.scale;
	}

	public static bool operator !=(LocalTransform a, LocalTransform b)
	{
		return !(a == b);
	}

	/// <summary>
	/// This place in the world, taking it as relative to a parent at the given world place.
	/// </summary>
	public GlobalTransform ToGlobal(GlobalTransform parent)
	{
		return new GlobalTransform(parent.position + parent.rotation * Vector3.Scale(parent.scale, position), Vector3.Scale(parent.scale, scale), parent.rotation * rotation);
	}

	public static LocalTransform Lerp(LocalTransform from, LocalTransform to, float t)
	{
		return new LocalTransform(Vector3.Lerp(from.position, to.position, t), Vector3.Lerp(from.scale, to.scale, t), Quaternion.Lerp(from.rotation, to.rotation, t));
	}
}
