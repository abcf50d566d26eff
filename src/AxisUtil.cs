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

	/// <summary>
	/// The vector with value on the axis and zero on the other.
	/// </summary>
	public static Vector2 AxisAsVector2(AxisXY axis, float value = 1f) {
		return axis == AxisXY.X ? new Vector2(value, 0f) : new Vector2(0f, value);
	}

	/// <summary>
	/// The vector's value on the axis.
	/// </summary>
	public static float GetAxis(Vector2 vector, AxisXY axis) {
		return axis == AxisXY.X ? vector.x : vector.y;
	}
}
