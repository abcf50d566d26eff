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
}
