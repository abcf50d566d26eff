using System.Collections.Generic;

namespace solnerex.core.util
{
    public static class StringUtil
    {
        public static string JoinString<T>(this IEnumerable<T> items, string separator)
        {
            return string.Join(separator, items);
        }

        /// <summary>True for null or "".</summary>
        public static bool IsEmpty(string value)
        {
            return string.IsNullOrEmpty(value);
        }
    }
}
