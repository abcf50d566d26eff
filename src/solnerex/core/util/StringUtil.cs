using System.Collections.Generic;
using UnityEngine;

namespace solnerex.core.util
{
    public static class StringUtil
    {
        public static string JoinString<T>(this IEnumerable<T> items, string separator)
        {
            return string.Join(separator, items);
        }

        /// <summary>
        /// Turns the two characters \n, as localized strings write a line break, into a line break.
        /// </summary>
        public static string ParseNewLines(this string value)
        {
            return value.Replace("\\n", "\n");
        }

        /// <summary>True for null or "".</summary>
        public static bool IsEmpty(string value)
        {
            return string.IsNullOrEmpty(value);
        }

        /// <summary>The color as #RRGGBB, as rich text color tags take it; alpha is left out.</summary>
        public static string ToHex24(Color color)
        {
            return "#" + ((int)(Mathf.Clamp01(color.r) * 255f + 0.5f)).ToString("X2") +
                ((int)(Mathf.Clamp01(color.g) * 255f + 0.5f)).ToString("X2") +
                ((int)(Mathf.Clamp01(color.b) * 255f + 0.5f)).ToString("X2");
        }
    }
}
