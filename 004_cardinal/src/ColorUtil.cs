using UnityEngine;

/// <summary>
/// Colors given as 0-255 channel values.
/// </summary>
public static class ColorUtil
{
    public static Color RGB(int r, int g, int b)
    {
        return new Color(r / 255f, g / 255f, b / 255f);
    }
}
