/*
 * Declares a versioned map in two layers: an untyped view that exposes keys, values and entries as
 * versioned lists, and a typed one that narrows these to read-only typed lists.
 */
using System.Collections.Generic;

/// <summary>
/// A map that tracks changes through its Version.
/// </summary>
public interface IVersionedMap : IVersionedModel {
    IVersionedList Keys { get; }

    IVersionedList Values { get; }

    IVersionedList AsList { get; }
}

public interface IVersionedMap<K, V> : IVersionedMap, IDictionary<K, V> {
    /// <summary>
    /// Hides the indexer of IDictionary with a get-only one.
    /// </summary>
    new V this[K key] { get; }

    new IEnumerator<KeyValuePair<K, V>> GetEnumerator();

    bool ContainsValue(V value);

    new ReadOnlyVersionedList<K> Keys { get; }

    new ReadOnlyVersionedList<V> Values { get; }

    new ReadOnlyVersionedList<KeyValuePair<K, V>> AsList { get; }
}
