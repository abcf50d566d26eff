using UnityEngine;

/// <summary>
/// Editor drawing helpers.
/// </summary>
public static class GizmosUtil
{
	/// <summary>
	/// Outlines the box the element covers, centred on its position.
	/// </summary>
	public static void DrawWireCube(this IDWDElement element, Color color)
	{
		Gizmos.color = color;
		Gizmos.DrawWireCube(element.transform.position, Vector3.Scale(element.Size, element.transform.lossyScale));
	}

	/// <summary>
	/// Outlines a box of the given size centred on the transform, in its scale.
	/// </summary>
	public static void DrawWireCube(Transform transform, Vector3 size, Color color)
	{
		Gizmos.color = color;
		Gizmos.DrawWireCube(transform.position, Vector3.Scale(size, transform.lossyScale));
	}
}
