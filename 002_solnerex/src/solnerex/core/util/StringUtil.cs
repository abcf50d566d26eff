using System.Collections.Generic;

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
    }
}
