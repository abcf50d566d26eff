using UnityEngine;

/// <summary>
/// Comparisons and conversions of vectors.
/// </summary>
public static class VectorUtil {

	public static bool Approximately(this Vector2 a, Vector2 b) {
		return Mathf.Approximately(a.x, b.x) && Mathf.Approximately(a.y, b.y);
	}

	/// <summary>
	/// The same value on all three axes.
	/// </summary>
	public static Vector3 ToV3(this float value) {
		return new Vector3(value, value, value);
	}

	/// <summary>
	/// The vector with z 0.
	/// </summary>
	public static Vector3 ToV3(this Vector2 value) {
		return new Vector3(value.x, value.y, 0);
	}

	public static bool Approximately(this Vector3 a, Vector3 b) {
		return Mathf.Approximately(a.x, b.x) && Mathf.Approximately(a.y, b.y) && Mathf.Approximately(a.z, b.z);
	}

	/// <summary>
	/// The vector moved by the amount along z.
	/// </summary>
	public static Vector3 plusZ(this Vector3 value, float z) {
		return new Vector3(value.x, value.y, value.z + z);
	}

	/// <summary>
	/// The vector with its z set to the given value.
	/// </summary>
	public static Vector3 withZ(this Vector3 value, float z) {
		return new Vector3(value.x, value.y, z);
	}

	/// <summary>
	/// Each component made positive.
	/// </summary>
	public static Vector3 Abs(this Vector3 value) {
		return new Vector3(Mathf.Abs(value.x), Mathf.Abs(value.y), Mathf.Abs(value.z));
	}

	/// <summary>
	/// Each axis clamped between 0 and 1.
	/// </summary>
	public static Vector2 Clamp01(this Vector2 value) {
		return new Vector2(Mathf.Clamp01(value.x), Mathf.Clamp01(value.y));
	}
}
