/*
 * Gives read-only access to a shared VersionedList. Every reading member first calls the virtual
 * updateItems hook and then forwards to the backing list. Every writing member throws
 * NotSupportedException. In this class updateItems does nothing, so a subclass can override it to
 * refresh the backing list before any read. Changes made through the VersionedList itself show up
 * here at once, because the list is held, not copied.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
///   <para>An unchangable data structure that allows full read-only access to a backing <see cref="VersionedList{T}" />.</para>
/// </summary>
/// <typeparam name="T">The data type of the objects in the collection.</typeparam>
/// <seealso cref="VersionedList{T}" />
public class ReadOnlyVersionedList<T>:
    IVersionedList<T> {
    /// <summary>
    /// Never null after construction, because the constructors replace a null argument with a new
    /// empty VersionedList.
    /// </summary>
    protected readonly VersionedList<T> source;

    public ReadOnlyVersionedList() :
        this(new VersionedList<T>()) {}

    public ReadOnlyVersionedList(IEnumerable<T> source) :
        this(new VersionedList<T>(source)) {}

    public ReadOnlyVersionedList(ReadOnlyVersionedList<T> source) :
        this(source != null? source.source : null) {}

    public ReadOnlyVersionedList(VersionedList<T> source) {
        this.source = source ?? new VersionedList<T>();
    }

    #region Versioned
    public virtual ulong Version {
        get {
            // The refresh runs before the version is read, so a subclass that changes the list
            // inside updateItems reports the new version.
            updateItems();
            return source.Version;
        }
    }
    #endregion

    #region IVersionedList<T>
    public T[] ToArray() {
        updateItems();
        return source.ToArray();
    }

    public List<T> GetRange(int index, int count) {
        updateItems();
        return source.GetRange(index, count);
    }
    #endregion

    #region IList<T>
    public int IndexOf(T item) {
        updateItems();
        return source.IndexOf(item);
    }

    public void Insert(int index, T item) { throw new NotSupportedException(); }

    public void RemoveAt(int index) { throw new NotSupportedException(); }

    public T this[int index] {
        get { updateItems(); return source[index]; }
        set { throw new NotSupportedException(); }
    }
    #endregion

    #region ICollection<T>
    public void Add(T item) { throw new NotSupportedException(); }

    public void Clear() { throw new NotSupportedException(); }

    public bool Contains(T item) {
        updateItems();
        return source.Contains(item);
    }

    public void CopyTo(T[] array, int arrayIndex) {
        updateItems();
        source.CopyTo(array, arrayIndex);
    }

    public bool Remove(T item) { throw new NotSupportedException(); }

    public int Count {
        get { updateItems(); return source.Count; }
    }

    public bool IsReadOnly {
        get { return true; }
    }
    #endregion

    #region IEnumerable<T>
    public List<T>.Enumerator GetEnumerator() {
        updateItems();
        return source.GetEnumerator();
    }
    #endregion

    #region IList
    public int Add(object value) { throw new NotSupportedException(); }

    bool IList.Contains(object value) {
        updateItems();
        // An object that is not a T makes this cast throw InvalidCastException. Unlike
        // VersionedList, this member does not wrap it in an ArgumentException.
        return source.Contains((T)value);
    }

    int IList.IndexOf(object value) {
        updateItems();
        return source.IndexOf((T)value);
    }

    public void Insert(int index, object value) { throw new NotSupportedException(); }

    public void Remove(object value) { throw new NotSupportedException(); }

    void IList.RemoveAt(int index) { throw new NotSupportedException(); }

    public bool IsFixedSize {
        get { return false; }
    }

    object IList.this[int index] {
        get { updateItems(); return source[index]; }
        set { throw new NotSupportedException(); }
    }
    #endregion

    #region ICollection
    public void CopyTo(Array array, int index) {
        updateItems();
        ((ICollection)source).CopyTo(array, index);
    }

    public bool IsSynchronized {
        get { return false; }
    }

    public object SyncRoot {
        // This does not call updateItems, and it returns the backing list's lock object so that
        // callers lock on the same object as the list.
        get { return ((ICollection)source).SyncRoot; }
    }
    #endregion

    #region IEnumerable
    IEnumerator IEnumerable.GetEnumerator() {
        updateItems();
        return source.GetEnumerator();
    }

    IEnumerator<T> IEnumerable<T>.GetEnumerator() {
        updateItems();
        return source.GetEnumerator();
    }
    #endregion

    #region IVersionedList
    /// <summary>
    /// The wrapper is already read-only, so it returns itself instead of building a new one.
    /// </summary>
    ReadOnlyVersionedList<T> IVersionedList<T>.AsReadOnly {
        get { return this; }
    }

    IVersionedList IVersionedList.AsReadOnly {
        get { return this; }
    }

    Array IVersionedList.ToArray() {
        updateItems();
        return source.ToArray();
    }

    /// <summary>
    /// This is the refresh hook that runs before each data read. It is not called by IsReadOnly,
    /// IsFixedSize, IsSynchronized, SyncRoot or AsReadOnly.
    /// </summary>
    protected virtual void updateItems() { }
    #endregion
}
