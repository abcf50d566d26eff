using System.Collections.Generic;

public static class ListUtil
{
    /// <summary>
    /// Puts the list's elements in a random order, in place (Fisher-Yates).
    /// </summary>
    public static void Shuffle<T>(this IList<T> list)
    {
        for (int i = list.Count - 1; i > 0; i--)
        {
            int j = UnityEngine.Random.Range(0, i + 1);
            T swap = list[i];
            list[i] = list[j];
            list[j] = swap;
        }
    }

    /// <summary>
    /// Adds every element of other to the set, one by one.
    /// </summary>
    public static void NonAllocatingUnionWith<T>(this HashSet<T> set, IEnumerable<T> other)
    {
        foreach (var item in other)
        {
            set.Add(item);
        }
    }

    /// <summary>
    /// Removes every element of other from the set, one by one.
    /// </summary>
    public static void NonAllocatingExceptWith<T>(this HashSet<T> set, IEnumerable<T> other)
    {
        foreach (var item in other)
        {
            set.Remove(item);
        }
    }

    /// <summary>
    /// Adds to the list each element of other that it does not hold yet, one by one.
    /// </summary>
    public static void NonAllocatingUnionWith<T>(this List<T> list, IEnumerable<T> other)
    {
        foreach (var item in other)
        {
            if (!list.Contains(item))
            {
                list.Add(item);
            }
        }
    }
}
