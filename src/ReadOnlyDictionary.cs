/*
 * Reads pass straight through to the wrapped IDictionary, including Contains and CopyTo, while
 * every write member throws NotSupportedException. Enumeration goes through a stored delegate that
 * returns Dictionary<K,V>.Enumerator, and the constructors differ only in how they get that
 * delegate. The wrapper keeps a reference to the source, so later changes to the source show
 * through it.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Read only wrapper for a dictionary.
/// </summary>
/// <typeparam name="K">The dictionary's key type.</typeparam>
/// <typeparam name="V">The dictionary's value type.</typeparam>
public class ReadOnlyDictionary<K, V> : IDictionary<K, V>
{
	protected readonly IDictionary<K, V> source;
	/// <summary>
	/// Supplies the struct enumerator that the public GetEnumerator returns directly and the two
	/// interface versions return boxed.
	/// </summary>
	protected readonly Func<Dictionary<K, V>.Enumerator> getEnumerator;

	/// <summary>
	/// Constructs a new wrapper for the given dictionary.
	/// </summary>
	/// <param name="source">The dictionary to wrap.</param>
	[Obsolete("Use ReadOnlyDictionary(IDictionary<K, V> source, Func<Dictionary<K, V>.Enumerator> getEnumerator) instead")]
	public ReadOnlyDictionary(IDictionary<K, V> source)
	{
		this.source = source;
		// A plain Dictionary supplies its own enumerator, and otherwise a VersionedMap does; any
		// other source type makes this constructor throw InvalidOperationException.
		if (source is Dictionary<K, V>)
		{
			getEnumerator = (source as Dictionary<K, V>).GetEnumerator;
		}
		if (getEnumerator == null && source is VersionedMap<K, V>)
		{
			getEnumerator = (source as VersionedMap<K, V>).GetEnumerator;
		}
		if (getEnumerator == null)
		{
			throw new InvalidOperationException(string.Format("Unknown source type {0}, please write a conversion for this type", source.GetType().FullName));
		}
	}

	/// <summary>
	/// Shortcut for a VersionedMap, whose GetEnumerator already returns
	/// Dictionary&lt;K,V&gt;.Enumerator and so binds directly as the delegate.
	/// </summary>
	public ReadOnlyDictionary(VersionedMap<K,V> source) : this(source, source.GetEnumerator)
	{
	}

	/// <summary>
	/// Both arguments are required. Enumeration uses only the delegate while Count and lookups use
	/// source, so the two should describe the same dictionary.
	/// </summary>
	public ReadOnlyDictionary(IDictionary<K, V> source, Func<Dictionary<K, V>.Enumerator> getEnumerator)
	{
		if (source == null)
		{
			throw new ArgumentNullException("source");
		}
		if (getEnumerator == null)
		{
			throw new ArgumentNullException("getEnumerator");
		}
		this.source = source;
		this.getEnumerator = getEnumerator;
	}

	public bool ContainsKey(K key) { return source.ContainsKey(key); }
	public bool TryGetValue(K key, out V value) { return source.TryGetValue(key, out value); }
	public V this[K key] { get { return source[key]; } }
	public ICollection<K> Keys { get { return source.Keys; } }
	public ICollection<V> Values { get { return source.Values; } }
	public int Count { get { return source.Count; } }

	void IDictionary<K, V>.Add(K key, V value) { throw ReadOnlyException; }

	bool IDictionary<K, V>.Remove(K key)
	{
		throw ReadOnlyException;
	}
	V IDictionary<K, V>.this[K key] { get { return this[key]; } set { throw ReadOnlyException; } }

	void ICollection<KeyValuePair<K, V>>.Add(KeyValuePair<K, V> item) { throw ReadOnlyException; }
	void ICollection<KeyValuePair<K, V>>.Clear() { throw ReadOnlyException; }
	bool ICollection<KeyValuePair<K, V>>.Contains(KeyValuePair<K, V> item) { return source.Contains(item); }
	void ICollection<KeyValuePair<K, V>>.CopyTo(KeyValuePair<K, V>[] array, int arrayIndex)
	{
		source.CopyTo(array, arrayIndex);
	}

	bool ICollection<KeyValuePair<K, V>>.Remove(KeyValuePair<K, V> item)
	{
		throw ReadOnlyException;
	}

	bool ICollection<KeyValuePair<K, V>>.IsReadOnly { get { return true; } }

	/// <summary>
	/// Returns an enumerator that iterates through the collection.
	/// </summary>
	/// <returns>
	/// A <see cref="Dictionary{K, V}.Enumerator"/> that can be used to iterate through the collection.
	/// </returns>
	public Dictionary<K, V>.Enumerator GetEnumerator() { return getEnumerator(); }
	IEnumerator IEnumerable.GetEnumerator() { return getEnumerator(); }
	IEnumerator<KeyValuePair<K, V>> IEnumerable<KeyValuePair<K, V>>.GetEnumerator() { return getEnumerator(); }
    /// <summary>
    /// The public pair Add and Remove throw as well, so these write members can be reached without
    /// a cast but still refuse.
    /// </summary>
    public void Add(KeyValuePair<K, V> item) { throw ReadOnlyException; }
    public Boolean Remove(KeyValuePair<K, V> item) { throw ReadOnlyException; }

	/// <summary>
	/// A new exception is built on each access, so each throw raises a fresh instance.
	/// </summary>
	protected NotSupportedException ReadOnlyException { get { return new NotSupportedException("Write operations not supported."); } }
}
