using UnityEngine;

/// <summary>
/// A place relative to a parent transform: where an item of a layout sits in its area.
/// </summary>
public struct LocalTransform
{
	public Vector3 position;

	public Quaternion rotation;

	public Vector3 scale;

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
}
