using System.Collections;
using System.Collections.Generic;

/// <summary>
///   <para>A set that transparently tracks changes: each write that changes its contents raises the version.</para>
/// </summary>
public class VersionedSet<T>:
    VersionedModel,
    IVersionedSet<T> {

    private readonly HashSet<T> data;

    public VersionedSet() :
        this(null, null) {}

    public VersionedSet(IEqualityComparer<T> comparer) :
        this(null, comparer) {}

    public VersionedSet(IEnumerable<T> source) :
        this(source, null) {}

    /// <summary>
    /// source is copied, so later changes to it do not reach this set. Null gives an empty set.
    /// </summary>
    public VersionedSet(IEnumerable<T> source, IEqualityComparer<T> comparer) {
        data = source != null ? new HashSet<T>(source, comparer) : new HashSet<T>(comparer);
    }

    public int Count {
        get { return data.Count; }
    }

    public bool Contains(T item) { return data.Contains(item); }

    /// <summary>
    /// Adding an item already present leaves the version unchanged.
    /// </summary>
    public bool Add(T item) {
        bool added = data.Add(item);
        if (added) { markDirty(); }
        return added;
    }

    public bool Remove(T item) {
        bool removed = data.Remove(item);
        if (removed) { markDirty(); }
        return removed;
    }

    public void Clear() {
        if (data.Count > 0) {
            data.Clear();
            markDirty();
        }
    }

    /// <summary>
    /// Replaces the contents with the given items. The same items in any order leave the version
    /// unchanged; null counts as empty.
    /// </summary>
    public void Set(IEnumerable<T> contents) {
        var next = contents != null ? new HashSet<T>(contents, data.Comparer) : new HashSet<T>(data.Comparer);
        if (!data.SetEquals(next)) {
            data.Clear();
            data.UnionWith(next);
            markDirty();
        }
    }

    public HashSet<T>.Enumerator GetEnumerator() { return data.GetEnumerator(); }

    IEnumerator<T> IVersionedSet<T>.GetEnumerator() { return data.GetEnumerator(); }

    IEnumerator<T> IEnumerable<T>.GetEnumerator() { return data.GetEnumerator(); }

    IEnumerator IEnumerable.GetEnumerator() { return data.GetEnumerator(); }

    void ICollection<T>.Add(T item) { Add(item); }

    void ICollection<T>.CopyTo(T[] array, int arrayIndex) { data.CopyTo(array, arrayIndex); }

    bool ICollection<T>.IsReadOnly { get { return false; } }

    /// <summary>
    /// Adds every item; the version changes only when one was not yet present.
    /// </summary>
    public void UnionWith(IEnumerable<T> items) {
        int count = data.Count;
        data.UnionWith(items);
        if (data.Count != count) { markDirty(); }
    }
}
