/*
 * Wraps a Dictionary so that each write which changes its contents calls markDirty, while reads
 * pass straight through to the inner dictionary. Keys, Values and AsList are Projection lists
 * created once in the constructor. A projection re-reads the map only when the map's Version
 * differs from the one it last copied. The interface members forward to the inner dictionary.
 * Those that write go through the tracked writers or call markDirty themselves.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
///   <para>A map that transparently tracks changes: each write that changes its contents raises the version.</para>
/// </summary>
/// <typeparam name="K">The key type of the map.</typeparam>
/// <typeparam name="V">The value type of the map.</typeparam>
public class VersionedMap<K, V>:
    VersionedModel,
    IVersionedMap<K, V>,
    IDictionary {

    #region Fields
    /// <summary>
    /// The only store. Any new writer must call markDirty after changing it, or projections and
    /// version watchers will not see the change.
    /// </summary>
    private readonly Dictionary<K, V> data;

    private readonly ReadOnlyVersionedList<K> keys;
    private readonly ReadOnlyVersionedList<V> values;
    private readonly ReadOnlyVersionedList<KeyValuePair<K, V>> asList;
    #endregion

    #region Constructors
    public VersionedMap() :
        this(null, null) {}

    public VersionedMap(IEqualityComparer<K> comparer) :
        this(null, comparer) {}

    public VersionedMap(IDictionary<K, V> source) :
        this(source, null) {}

    /// <summary>
    /// source is copied, so later changes to it do not reach this map. Null gives an empty map.
    /// </summary>
    public VersionedMap(IDictionary<K, V> source, IEqualityComparer<K> comparer) {
        // A null comparer makes Dictionary use the key type's default equality.
        data = source != null ? new Dictionary<K, V>(source, comparer) : new Dictionary<K, V>(comparer);
        // The lambdas read data at refresh time, so each projection sees the map's current
        // contents rather than those at construction.
        keys = new Projection<K>(this, () => data.Keys);
        values = new Projection<V>(this, () => data.Values);
        asList = new Projection<KeyValuePair<K, V>>(this, () => data);
    }
    #endregion

    #region AsReadOnly
    private ReadOnlyVersionedMap<K, V> _readOnly;
    /// <summary>
    /// Gets the read-only wrapper of this map, created once and shared.
    /// </summary>
    public ReadOnlyVersionedMap<K, V> AsReadOnly {
        get {
            // Built on first use, so maps that are never read through the wrapper do not allocate
            // one.
            if (_readOnly == null) { _readOnly = new ReadOnlyVersionedMap<K, V>(this); }
            return _readOnly;
        }
    }
    #endregion

    #region Writers
    /// <summary>
    /// Setting a key to the value it already holds leaves the version unchanged.
    /// </summary>
    public V this[K key] {
        get { return data[key]; }
        set {
            V old;
            // Suppose key 3 holds "a". Setting it to "a" again skips markDirty. Setting it to "b",
            // or setting a missing key, writes and marks dirty.
            if (!data.TryGetValue(key, out old) || !EqualityComparer<V>.Default.Equals(old, value)) {
                data[key] = value;
                markDirty();
            }
        }
    }

    public void Add(K key, V value) {
        // Dictionary.Add throws on a duplicate key before markDirty is reached, so the version
        // stays the same.
        data.Add(key, value);
        markDirty();
    }

    public bool Remove(K key) {
        bool removed = data.Remove(key);
        if (removed) { markDirty(); }
        return removed;
    }

    public void Clear() {
        // Clearing an empty map leaves the version unchanged.
        if (data.Count > 0) {
            data.Clear();
            markDirty();
        }
    }

    /// <summary>
    /// Replaces the contents with the given entries. Same entries leave the version unchanged;
    /// null counts as empty.
    /// </summary>
    public void Set(IDictionary<K, V> contents) {
        // A count mismatch is enough to show a change. With equal counts, each incoming key must
        // already exist with an equal value. For example, data {1:a, 2:b} against {1:a, 2:c}
        // matches on count, fails on key 2, and the map is rebuilt.
        bool changed = (contents == null ? 0 : contents.Count) != data.Count;
        if (!changed && contents != null) {
            foreach (var pair in contents) {
                V old;
                if (!data.TryGetValue(pair.Key, out old) || !EqualityComparer<V>.Default.Equals(old, pair.Value)) {
                    changed = true;
                    break;
                }
            }
        }

        if (changed) {
            data.Clear();
            if (contents != null) {
                // Inserted with data's own comparer, which is the one chosen at construction.
                foreach (var pair in contents) { data.Add(pair.Key, pair.Value); }
            }
            markDirty();
        }
    }
    #endregion

    #region Readers
    public int Count {
        get { return data.Count; }
    }

    /// <summary>
    /// Returns Dictionary's struct enumerator, so a foreach over the concrete type does not box it.
    /// </summary>
    public Dictionary<K, V>.Enumerator GetEnumerator() { return data.GetEnumerator(); }

    public bool ContainsKey(K key) { return data.ContainsKey(key); }

    public bool ContainsValue(V value) { return data.ContainsValue(value); }

    public bool TryGetValue(K key, out V value) { return data.TryGetValue(key, out value); }

    /// <summary>
    /// Read-only lists that follow the map's contents; each is refreshed when read.
    /// </summary>
    public ReadOnlyVersionedList<K> Keys {
        get { return keys; }
    }

    public ReadOnlyVersionedList<V> Values {
        get { return values; }
    }

    public ReadOnlyVersionedList<KeyValuePair<K, V>> AsList {
        get { return asList; }
    }
    #endregion

    #region Interfaces
    /// <summary>
    /// These views hand out the live Dictionary collections, not the versioned projections.
    /// </summary>
    ICollection<K> IDictionary<K, V>.Keys { get { return data.Keys; } }

    ICollection<V> IDictionary<K, V>.Values { get { return data.Values; } }

    IVersionedList IVersionedMap.Keys { get { return keys; } }

    IVersionedList IVersionedMap.Values { get { return values; } }

    IVersionedList IVersionedMap.AsList { get { return asList; } }

    IEnumerator<KeyValuePair<K, V>> IVersionedMap<K, V>.GetEnumerator() { return data.GetEnumerator(); }

    IEnumerator<KeyValuePair<K, V>> IEnumerable<KeyValuePair<K, V>>.GetEnumerator() { return data.GetEnumerator(); }

    IEnumerator IEnumerable.GetEnumerator() { return data.GetEnumerator(); }

    /// <summary>
    /// Routed through Add so the version rises.
    /// </summary>
    void ICollection<KeyValuePair<K, V>>.Add(KeyValuePair<K, V> item) { Add(item.Key, item.Value); }

    bool ICollection<KeyValuePair<K, V>>.Contains(KeyValuePair<K, V> item) { return ((ICollection<KeyValuePair<K, V>>)data).Contains(item); }

    void ICollection<KeyValuePair<K, V>>.CopyTo(KeyValuePair<K, V>[] array, int arrayIndex) { ((ICollection<KeyValuePair<K, V>>)data).CopyTo(array, arrayIndex); }

    bool ICollection<KeyValuePair<K, V>>.Remove(KeyValuePair<K, V> item) {
        // Dictionary's ICollection Remove removes the entry only when both the key and the value
        // match.
        bool removed = ((ICollection<KeyValuePair<K, V>>)data).Remove(item);
        if (removed) { markDirty(); }
        return removed;
    }

    bool ICollection<KeyValuePair<K, V>>.IsReadOnly { get { return false; } }

    void ICollection.CopyTo(Array array, int index) { ((ICollection)data).CopyTo(array, index); }

    bool ICollection.IsSynchronized { get { return false; } }

    object ICollection.SyncRoot { get { return this; } }

    bool IDictionary.IsFixedSize { get { return false; } }

    bool IDictionary.IsReadOnly { get { return false; } }

    ICollection IDictionary.Keys { get { return data.Keys; } }

    ICollection IDictionary.Values { get { return data.Values; } }

    object IDictionary.this[object key] {
        get { return ((IDictionary)data)[key]; }
        // The casts throw for mismatched types. Going through the indexer keeps the rule that an
        // equal value does not mark dirty.
        set { this[(K)key] = (V)value; }
    }

    void IDictionary.Add(object key, object value) { Add((K)key, (V)value); }

    bool IDictionary.Contains(object key) { return ((IDictionary)data).Contains(key); }

    IDictionaryEnumerator IDictionary.GetEnumerator() { return data.GetEnumerator(); }

    void IDictionary.Remove(object key) { Remove((K)key); }
    #endregion

    /// <summary>
    /// A read-only list over a part of the map, refreshed from the map whenever it is read.
    /// </summary>
    private sealed class Projection<T> : ReadOnlyVersionedList<T> {
        private readonly VersionedMap<K, V> map;
        private readonly Func<IEnumerable<T>> items;
        /// <summary>
        /// Null until the first refresh, so the first read always fills the list.
        /// </summary>
        private ulong? mapVersion;

        public Projection(VersionedMap<K, V> map, Func<IEnumerable<T>> items) {
            this.map = map;
            this.items = items;
        }

        protected override void updateItems() {
            // A nullable compared with a plain value is unequal while it is null, which forces the
            // first copy.
            if (mapVersion != map.Version) {
                mapVersion = map.Version;
                // Refills the list from the map's current items, once per map version.
                source.Set(items());
            }
        }
    }
}
