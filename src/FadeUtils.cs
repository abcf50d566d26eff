/*
 * Identity fade curve. Mathf.Lerp clamps its input, so results stay within 0..1.
 */
using UnityEngine;

public static class FadeUtils
{
    public static float LinearFade(float percentComplete)
    {
        return Mathf.Lerp(0f, 1f, percentComplete);
    }
}
