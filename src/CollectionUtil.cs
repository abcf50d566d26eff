using System;
using System.Collections.Generic;

public static class CollectionUtil
{
    /// <summary>
    /// True when the collection is null or has no elements (a string is a collection of chars).
    /// </summary>
    public static bool IsEmpty<T>(this IEnumerable<T> items)
    {
        if (items == null)
        {
            return true;
        }
        using (var e = items.GetEnumerator())
        {
            return !e.MoveNext();
        }
    }

    /// <summary>
    /// The index of the first element that matches, else -1.
    /// </summary>
    public static int FirstIndexOf<T>(this IEnumerable<T> items, Predicate<T> match)
    {
        int index = 0;
        foreach (var item in items)
        {
            if (match(item))
            {
                return index;
            }
            index++;
        }
        return -1;
    }

    /// <summary>
    /// True when both hold the same elements as often, in any order.
    /// </summary>
    public static bool HasSameContents<T>(IEnumerable<T> a, IEnumerable<T> b)
    {
        var counts = new Dictionary<T, int>();
        int nulls = 0;
        foreach (var item in a)
        {
            if (item == null) { nulls++; continue; }
            int n;
            counts.TryGetValue(item, out n);
            counts[item] = n + 1;
        }
        foreach (var item in b)
        {
            if (item == null) { nulls--; continue; }
            int n;
            if (!counts.TryGetValue(item, out n) || n == 0)
            {
                return false;
            }
            counts[item] = n - 1;
        }
        if (nulls != 0)
        {
            return false;
        }
        foreach (var n in counts.Values)
        {
            if (n != 0)
            {
                return false;
            }
        }
        return true;
    }
}
