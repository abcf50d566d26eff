using System.Collections.Generic;

namespace solnerex.core.util
{
    public static class SOLNEREXEnumerable
    {
        /// <summary>
        /// A sequence of just this one item, or none when it is null.
        /// </summary>
        public static IEnumerable<T> Only<T>(this T item)
        {
            if (item != null)
                yield return item;
        }
    

        /// <summary>
        /// A sequence of just these items, in the order given.
        /// </summary>
        public static IEnumerable<T> Only<T>(params T[] items)
        {
            return items;
        }
    }
}
