using UnityEngine;

/// <summary>
/// A component that reports the bounds its object takes up, each kind measuring in its own way.
/// </summary>
public abstract class MonoBounds : MonoBehaviour
{
	public abstract Bounds Bounds { get; }

	public Vector3 Size { get { return Bounds.size; } }

	protected virtual void OnDrawGizmosSelected()
	{
	}

	/// <summary>
	/// The world box around the corners of Bounds, which are taken in this object's space.
	/// </summary>
	public Bounds LocalToGlobalBounds()
	{
		Bounds local = Bounds;
		Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
		Vector3 max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
		for (int i = 0; i < 8; i++)
		{
			Vector3 corner = transform.TransformPoint(local.center + Vector3.Scale(local.extents,
				new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1)));
			min = Vector3.Min(min, corner);
			max = Vector3.Max(max, corner);
		}
		return new Bounds((min + max) * 0.5f, max - min);
	}

	public static implicit operator Bounds(MonoBounds bounds)
	{
		return bounds.Bounds;
	}
}
