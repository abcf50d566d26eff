/*
 * Wraps a VersionedSet so callers can read its items, count and version, while the ICollection
 * write members throw NotSupportedException. Every read forwards to the wrapped set, so changes
 * made to that set through other references show up here.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class ReadOnlyVersionedSet<T> : IVersionedSet<T>
{
    protected readonly VersionedSet<T> source;

    public ReadOnlyVersionedSet() : this(new VersionedSet<T>()) { }
    public ReadOnlyVersionedSet(IEnumerable<T> source) : this(new VersionedSet<T>(source)) { }
    /// <summary>
    /// Shares the other wrapper's underlying set instead of building a new one; a null wrapper
    /// yields null here, which the next constructor turns into an empty set.
    /// </summary>
    public ReadOnlyVersionedSet(ReadOnlyVersionedSet<T> source) : this(source?.source) { }
    public ReadOnlyVersionedSet(VersionedSet<T> source)
    {
        this.source = source ?? new VersionedSet<T>();
    }

    public ulong Version => source.Version;
    public bool Contains(T item) => source.Contains(item);
    public int Count => source.Count;
    void ICollection<T>.Add(T item) => throw new NotSupportedException("Write operations not supported.");
    void ICollection<T>.Clear() => throw new NotSupportedException("Write operations not supported.");
    bool ICollection<T>.Remove(T item) => throw new NotSupportedException("Write operations not supported.");
    /// <summary>
    /// Returning the HashSet struct enumerator lets foreach over this type bind to it directly
    /// without boxing.
    /// </summary>
    public HashSet<T>.Enumerator GetEnumerator() => source.GetEnumerator();
    IEnumerator<T> IVersionedSet<T>.GetEnumerator() => source.GetEnumerator();
    IEnumerator<T> IEnumerable<T>.GetEnumerator() => source.GetEnumerator();
    IEnumerator IEnumerable.GetEnumerator() => source.GetEnumerator();
    void ICollection<T>.CopyTo(T[] array, int arrayIndex) => ((ICollection<T>)source).CopyTo(array, arrayIndex);
    bool ICollection<T>.IsReadOnly => true;
}
