#region Using Statements
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using Debug = UnityEngine.Debug;
#endregion

/// <summary>
///   <para>A data structure that transparently tracks changes.</para>
/// </summary>
/// <typeparam name="T">The data type of the objects in the collection.</typeparam>
public class VersionedList<T>:
    VersionedModel,
    IVersionedList<T> {

    #region Fields
    /// <summary>
    /// The internal list.
    /// </summary>
    protected readonly List<T> data;

    /// <summary>
    /// The comparer tht determines equality between items.
    /// </summary>
    protected readonly EqualityComparer<T> comparer;
    #endregion

    #region Constructors
    public VersionedList(EqualityComparer<T> comparer = null) :
        this(null, comparer) { }

    /// <summary>
    /// source is copied into a new list, so later changes to it do not reach this list. Null gives
    /// an empty list.
    /// </summary>
    public VersionedList(IEnumerable<T> source, EqualityComparer<T> comparer = null) {
        data = source != null? new List<T>(source) : new List<T>();
        // The comparer decides change detection only in Set and the indexer. Contains, IndexOf and
        // Remove use the list's default equality.
        this.comparer = comparer ?? EqualityComparer<T>.Default;
    }
    #endregion

    #region AsReadOnly
    private ReadOnlyVersionedList<T> _readOnly;
    /// <summary>
    /// Gets the read-only wrapper of this list.
    /// </summary>
    public ReadOnlyVersionedList<T> AsReadOnly {
        get {
            // Created once and reused, so every caller gets the same wrapper over this live list.
            if (_readOnly == null) { _readOnly = new ReadOnlyVersionedList<T>(this); }
            return _readOnly;
        }
    }
    #endregion

    #region Adders/Removers
    /// <summary>
    /// Adds the specified item to the end of the list.
    /// </summary>
    public void Add(T item) {
        data.Add(item);
        markDirty();
    }

    /// <summary>
    /// Adds a collection of items to the end of the list.
    /// </summary>
    public void AddRange(IEnumerable<T> items) {
        // Raises the version even when items is empty.
        data.AddRange(items);
        markDirty();
    }

    /// <summary>
    /// Returns a range of items in the list as a new list.
    /// </summary>
    public List<T> GetRange(int index, int count) {
        // The result is a separate list, so editing it changes neither this list nor its version.
        return data.GetRange(index, count);
    }

    /// <summary>
    /// Removes all items from the list.
    /// </summary>
    public void Clear() {
        // Clearing an empty list leaves the version unchanged.
        if (data.Count > 0) {
            data.Clear();
            markDirty();
        }
    }

    /// <summary>
    /// Indicates whether or not the specified item is currently stored in this list.
    /// </summary>
    public bool Contains(T item) {
        return data.Contains(item);
    }

    /// <summary>
    /// Copies all the elements of the current list to a specified array. Copying 
    /// begins at the specified index in the target array.
    /// </summary>
    public void CopyTo(T[] array, int arrayIndex) {
        data.CopyTo(array, arrayIndex);
    }

    /// <summary>
    /// Clears the current list and replaces it with the specified items.
    /// </summary>
    public void Set(IList<T> contents) {
        // Looks for a difference before touching the data, so writing the same contents keeps the
        // version. Example: [1,2] set to [1,2] is no change, and set to [2,1] is a change. Null
        // contents counts as empty.
        bool changed = false;
        if ((contents == null && data.Count > 0) || (contents != null && data.Count != contents.Count)) {
            changed = true;
        } else if (contents != null) {
            for (int i=0; i < contents.Count; i++) {
                if (!comparer.Equals(data[i], contents[i])) {
                    changed = true;
                    break;
                }
            }
        }

        if (changed) {
            data.Clear();
            if (contents != null) {
                for (int i=0; i < contents.Count; i++) {
                    data.Add(contents[i]);
                }
            }

            markDirty();
        }
    }

    /// <summary>
    /// Clears the current list and replaces it with the specified items.
    /// </summary>
    public void Set(params T[] contents) {
        // The cast selects the IEnumerable overload. A plain T[] argument would resolve back to
        // this params overload.
        Set((IEnumerable<T>)contents);
    }

    /// <summary>
    /// Clears the current list and replaces it with the specified items.
    /// </summary>
    public void Set(IEnumerable<T> contents) {
        // Works in one pass. Reaching data.Count inside the loop means contents is longer, and i <
        // data.Count afterwards means it is shorter. Example: [1,2,3] against [1,2] ends with i =
        // 2, which is a change.
        bool changed = false;
        if (contents == null && data.Count > 0) {
            changed = true;
        } else if (contents != null) {
            int i = 0;
            foreach (T item in contents) {
                if (i == data.Count || !comparer.Equals(data[i], item)) {
                    changed = true;
                    break;
                }
                i++;
            }

            if (!changed && i < data.Count) { changed = true; }
        }

        if (changed) {
            data.Clear();
            // contents is enumerated a second time here, so it must yield the same items again.
            if (contents != null) { data.AddRange(contents); }

            markDirty();
        }
    }
    #endregion

    #region Sort
    public void Sort() {
        // Sorting a copy and passing it to Set keeps the version unchanged when the order was
        // already sorted, e.g. [1,2,3].
        List<T> temp = new List<T>(data);
        temp.Sort();
        Set(temp);
    }

    public void Sort(Comparison<T> comparison) {
        List<T> temp = new List<T>(data);
        temp.Sort(comparison);
        Set(temp);
    }

    public void Sort(IComparer<T> comparer) {
        List<T> temp = new List<T>(data);
        temp.Sort(comparer);
        Set(temp);
    }
    #endregion

    #region Search
    /// <summary>
    /// Searches the list and returns all items that match the specified predicate.
    /// </summary>
    public IList<T> FindAll(Predicate<T> match) {
        return data.FindAll(match);
    }
    #endregion

    #region ICollection<T>
    /// <summary>
    /// Gets the number of items currently held in the list.
    /// </summary>
    public int Count {
        get { return data.Count; }
    }

    /// <summary>
    /// Indicates whether or not this list is readonly.
    /// </summary>
    public bool IsReadOnly {
        get { return false; }
    }

    /// <summary>
    /// Removes the first instance of the specified item from the list.
    /// </summary>
    public bool Remove(T item) {
        // Only a successful removal raises the version.
        bool removed = data.Remove(item);
        if (removed) { markDirty(); }

        return removed;
    }
    #endregion

    #region IEnumerable<T>
    /// <summary>
    /// Gets an enumerator over the contents the list.
    /// </summary>
    public List<T>.Enumerator GetEnumerator() { return data.GetEnumerator(); }
    #endregion

    #region IList<T>
    /// <summary>
    /// Finds an item's position in the list, or -1 if the item was not found.
    /// </summary>
    public int IndexOf(T item) {
        return data.IndexOf(item);
    }

    /// <summary>
    /// Inserts an item at the indicated position.
    /// </summary>
    public void Insert(int index, T item) {
        data.Insert(index, item);
        markDirty();
    }

    /// <summary>
    /// Gets or sets an item at the specified position.
    /// </summary>
    public T this[int index] {
        get { return data[index]; }
        set {
            // An equal value leaves the version unchanged. An index out of range throws on the
            // read before anything changes.
            if (!comparer.Equals(data[index], value)) {
                data[index] = value;
                markDirty();
            }
        }
    }

    /// <summary>
    /// Removes an item at the specified index.
    /// </summary>
    public void RemoveAt(int index) {
        data.RemoveAt(index);
        markDirty();
    }
    #endregion

    #region IVersionedList<T>
    /// <summary>
    /// Returns a copy of the list's contents as an array.
    /// </summary>
    public T[] ToArray() { return data.ToArray(); }
    #endregion

    #region IEnumerable
    IEnumerator IEnumerable.GetEnumerator() { return data.GetEnumerator(); }

    IEnumerator<T> IEnumerable<T>.GetEnumerator() { return data.GetEnumerator(); }
    #endregion

    #region IVersionedList
    IVersionedList IVersionedList.AsReadOnly {
        get { return AsReadOnly; }
    }

    Array IVersionedList.ToArray() { return data.ToArray(); }
    #endregion

    #region ICollection
    /// <summary>
    /// A new exception for each throw, so every throw gets its own stack trace.
    /// </summary>
    private static ArgumentException InvalidType { get { return new ArgumentException("Item is not of supported type: " + typeof(T)); } }

    /// <summary>
    /// Any failure, not only a non-T[] array, is rethrown as this ArgumentException.
    /// </summary>
    void ICollection.CopyTo(Array array, int arrayIndex) {
        try { CopyTo((T[])array, arrayIndex); }
        catch { throw InvalidType; }
    }

    bool ICollection.IsSynchronized {
        get { return false; }
    }

    /// <summary>
    /// The list itself, and the read-only wrapper hands out this same object.
    /// </summary>
    object ICollection.SyncRoot {
        get { return this; }
    }
    #endregion

    #region IList
    bool IList.IsFixedSize {
        get { return false; }
    }

    bool IList.IsReadOnly {
        get { return false; }
    }

    object IList.this[int index] {
        get { return data[index]; }
        set {
            try { this[index] = (T)value; }
            catch (InvalidCastException) { throw InvalidType; }
        }
    }

    int IList.Add(object item) {
        try { Add((T)item); return Count; }
        catch (InvalidCastException) { throw InvalidType; }
    }

    bool IList.Contains(object item) {
        try { return Contains((T)item); }
        catch (InvalidCastException) { throw InvalidType; }
    }

    int IList.IndexOf(object item) {
        try { return IndexOf((T)item); }
        catch (InvalidCastException) { throw InvalidType; }
    }

    void IList.Insert(int index, object item) {
        try { Insert(index, (T)item); }
        catch (InvalidCastException) { throw InvalidType; }
    }

    void IList.Remove(object item) {
        try { Remove((T)item); }
        catch (InvalidCastException) { throw InvalidType; }
    }
    #endregion
}
