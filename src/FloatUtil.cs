/*
 * Extension and static wrappers that pass float clamping and near-equality checks to Unity's
 * Mathf.
 */
using UnityEngine;

public static class FloatUtil
{
	public static float Clamp01(this float value)
	{
		return Mathf.Clamp01(value);
	}

	public static float Clamp(this float value, float min, float max)
	{
		return Mathf.Clamp(value, min, max);
	}

	public static bool Approximately(float a, float b)
	{
		return Mathf.Approximately(a, b);
	}
}
