// Stand-in for the iTween tweening plug-in: its easing curves, each giving the value between start
// and end at a fraction (0 to 1) of the way.
using System;

public class iTween
{
    public enum EaseType
    {
        easeInOutSine,
    }

    public delegate float EasingFunction(float start, float end, float value);

    public static EasingFunction GetEasingFunction(EaseType easeType)
    {
        return easeInOutSine;
    }

    private static float easeInOutSine(float start, float end, float value)
    {
        return -(end - start) / 2f * ((float)Math.Cos(Math.PI * value) - 1f) + start;
    }
}
