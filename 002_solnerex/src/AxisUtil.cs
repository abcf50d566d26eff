using UnityEngine;

/// <summary>
/// Vectors along one axis.
/// </summary>
public static class AxisUtil {
	/// <summary>
	/// The vector with value on the axis and zero on the others.
	/// </summary>
	public static Vector3 AxisAsVector3(Axis axis, float value = 1f) {
		switch (axis) {
			case Axis.X:
				return new Vector3(value, 0f, 0f);
			case Axis.Y:
				return new Vector3(0f, value, 0f);
			default:
				return new Vector3(0f, 0f, value);
		}
	}
}
