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

    /// <summary>
    /// The color of an "RRGGBB" hex string.
    /// </summary>
    public static Color Hex(this string rrggbb)
    {
        int value = System.Convert.ToInt32(rrggbb, 16);
        return RGB((value >> 16) & 0xFF, (value >> 8) & 0xFF, value & 0xFF);
    }
}
