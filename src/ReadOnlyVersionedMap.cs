using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
///   <para>An unchangable data structure that allows full read-only access to a backing <see cref="VersionedMap{K, V}" />.</para>
/// </summary>
/// <typeparam name="K">The key type of the map.</typeparam>
/// <typeparam name="V">The value type of the map.</typeparam>
/// <seealso cref="VersionedMap{K, V}" />
public sealed class ReadOnlyVersionedMap<K, V>:
    IVersionedMap<K, V>,
    IDictionary {

    /// <summary>
    /// Never null, because the constructors substitute an empty map. Writes made through the map's
    /// owner show up in every read here.
    /// </summary>
    private readonly VersionedMap<K, V> source;

    public ReadOnlyVersionedMap() :
        this(new VersionedMap<K, V>()) {}

    public ReadOnlyVersionedMap(IEqualityComparer<K> comparer) :
        this(new VersionedMap<K, V>(comparer)) {}

    /// <summary>
    /// Wraps a new VersionedMap built from source.
    /// </summary>
    public ReadOnlyVersionedMap(IDictionary<K, V> source) :
        this(new VersionedMap<K, V>(source)) {}

    public ReadOnlyVersionedMap(IDictionary<K, V> source, IEqualityComparer<K> comparer) :
        this(new VersionedMap<K, V>(source, comparer)) {}

    /// <summary>
    /// Shares the other wrapper's backing map rather than building a new one. A null wrapper gives
    /// an empty map.
    /// </summary>
    public ReadOnlyVersionedMap(ReadOnlyVersionedMap<K, V> source) :
        this(source != null? source.source : null) {}

    public ReadOnlyVersionedMap(VersionedMap<K, V> source) {
        this.source = source ?? new VersionedMap<K, V>();

    }

    #region IVersioned
    /// <summary>
    /// Passed straight through. Unlike ReadOnlyVersionedList there is no refresh hook before reads,
    /// and the class is sealed, so none can be added.
    /// </summary>
    public ulong Version {
        get { return source.Version; }
    }
    #endregion

    #region IVersionedMap<K, V>
    /// <summary>
    /// Gets the value associated with the specified key.
    /// </summary>
    public V this[K key] {
        get { return source[key]; }
    }

    /// <summary>
    /// Gets the number of entries currently in the map.
    /// </summary>
    public int Count {
        get { return source.Count; }
    }

    /// <summary>
    /// Gets an enumerator over the contents of the map.
    /// </summary>
    public Dictionary<K, V>.Enumerator GetEnumerator() { return source.GetEnumerator(); }

    /// <summary>
    /// Determines whether the list contains a specific key.
    /// </summary>
    public bool ContainsKey(K key) { return source.ContainsKey(key); }

    /// <summary>
    /// Determines whether the list contains a specific value.
    /// </summary>
    public bool ContainsValue(V value) { return source.ContainsValue(value); }

    /// <summary>
    /// Gets the value associated with the indicated key if the it is currently in the map.
    /// Otherwise, returns the default value for the value type.
    /// </summary>
    public bool TryGetValue(K key, out V value) { return source.TryGetValue(key, out value); }

    /// <summary>
    /// Returns the key set for the map.
    /// </summary>
    public ReadOnlyVersionedList<K> Keys {
        // Keys, Values and AsList are whatever read-only lists the map exposes, so they follow its
        // changes.
        get { return source.Keys; }
    }

    /// <summary>
    /// Returns the values set for the map.
    /// </summary>
    public ReadOnlyVersionedList<V> Values {
        get { return source.Values; }
    }

    /// <summary>
    /// Returns the contents of the map as a list of keys-value pairs.
    /// </summary>
    public ReadOnlyVersionedList<KeyValuePair<K, V>> AsList {
        get { return source.AsList; }
    }
    #endregion

    #region IDictionary<K.. V>
    /// <summary>
    /// Reads pass through. Setting through the interface throws, as do all the other write members
    /// below.
    /// </summary>
    V IDictionary<K, V>.this[K key] {
        get { return source[key]; }
        set { throw ReadOnlyException; }
    }

    void IDictionary<K, V>.Add(K key, V value) { throw ReadOnlyException; }

    bool IDictionary<K, V>.Remove(K key) { throw ReadOnlyException; }

    ICollection<K> IDictionary<K, V>.Keys {
        // Comes from the map's own IDictionary<K, V> implementation, not from the Keys list above.
        get { return ((IDictionary<K, V>)source).Keys; }
    }

    ICollection<V> IDictionary<K, V>.Values {
        get { return ((IDictionary<K, V>)source).Values; }
    }
    #endregion

    #region ICollection
    void ICollection.CopyTo(Array array, int index) {
        ((ICollection)source).CopyTo(array, index);
    }

    /// <summary>
    /// Built fresh on each access so every throw has its own stack trace.
    /// </summary>
    private ArgumentException InvalidType { get { return new ArgumentException("Item is not of supported types: " + typeof(K) + "," + typeof(V)); } }

    /// <summary>
    /// One message for every write attempt, whichever interface it arrives through.
    /// </summary>
    private NotSupportedException ReadOnlyException { get { return new NotSupportedException("Write operations not supported."); } }

    bool ICollection.IsSynchronized {
        get { return ((ICollection)source).IsSynchronized; }
    }

    object ICollection.SyncRoot {
        get { return ((ICollection)source).SyncRoot; }
    }
    #endregion

    #region IDictionary
    void IDictionary.Clear() { throw ReadOnlyException; }

    void IDictionary.Add(object key, object value) { throw ReadOnlyException; }

    /// <summary>
    /// A key that is not a K is reported as ArgumentException rather than InvalidCastException.
    /// </summary>
    bool IDictionary.Contains(object key) {
        try { return source.ContainsKey((K)key); }
        catch (InvalidCastException) { throw InvalidType; }
    }

    IDictionaryEnumerator IDictionary.GetEnumerator() {
        return ((IDictionary)source).GetEnumerator();
    }

    /// <summary>
    /// Taken from the map, because this view reflects a map that can still change through its
    /// owner.
    /// </summary>
    bool IDictionary.IsFixedSize {
        get { return ((IDictionary)source).IsFixedSize; }
    }

    object IDictionary.this[object key] {
        get {
            try { return source[(K)key]; }
            catch (InvalidCastException) { throw InvalidType; }
        }
        set { throw ReadOnlyException; }
    }

    void IDictionary.Remove(object key) { throw ReadOnlyException; }

    /// <summary>
    /// True for this view even though the backing map can still change through its owner.
    /// </summary>
    bool IDictionary.IsReadOnly {
        get { return true; }
    }

    ICollection IDictionary.Keys {
        get { return ((IDictionary)source).Keys; }
    }

    ICollection IDictionary.Values {
        get { return ((IDictionary)source).Values; }
    }
    #endregion

    #region ICollection<KeyValueList<K, V>>
    void ICollection<KeyValuePair<K, V>>.Clear() { throw ReadOnlyException; }

    void ICollection<KeyValuePair<K, V>>.Add(KeyValuePair<K, V> item) { throw ReadOnlyException; }

    /// <summary>
    /// Queries on pairs go to the map's own collection implementation. Only the write members
    /// throw.
    /// </summary>
    bool ICollection<KeyValuePair<K, V>>.Contains(KeyValuePair<K, V> item) {
        return ((ICollection<KeyValuePair<K, V>>)source).Contains(item);
    }

    void ICollection<KeyValuePair<K, V>>.CopyTo(KeyValuePair<K, V>[] array, int arrayIndex) {
        ((ICollection<KeyValuePair<K, V>>)source).CopyTo(array, arrayIndex);
    }

    bool ICollection<KeyValuePair<K, V>>.Remove(KeyValuePair<K, V> item) { throw ReadOnlyException; }

    bool ICollection<KeyValuePair<K, V>>.IsReadOnly {
        get { return true; }
    }
    #endregion

    #region IEnumerator
    IEnumerator IEnumerable.GetEnumerator() {
        return source.GetEnumerator();
    }

    IEnumerator<KeyValuePair<K, V>> IEnumerable<KeyValuePair<K, V>>.GetEnumerator() {
        return source.GetEnumerator();
    }
    #endregion

    #region IVersionedMap
    /// <summary>
    /// Boxes the map's struct enumerator for callers that hold only the interface.
    /// </summary>
    IEnumerator<KeyValuePair<K, V>> IVersionedMap<K, V>.GetEnumerator() {
        return source.GetEnumerator();
    }

    /// <summary>
    /// The non-generic members reuse the typed properties above, so both views return the same
    /// lists.
    /// </summary>
    IVersionedList IVersionedMap.Keys {
        get { return Keys; }
    }

    IVersionedList IVersionedMap.Values {
        get { return Values; }
    }

    IVersionedList IVersionedMap.AsList {
        get { return AsList; }
    }
    #endregion
}
