/*
 * Presents an attribute whose value is an array as a lazily rebuilt collection. Count and Has read
 * the protected collection property, which first calls updateCollection. Subclasses rebuild the
 * backing collection there only when the summed Version differs from cachedVersion. Enumeration
 * skips that cache and converts attribute.Value element by element on every pass. AttributeAsList
 * fills a List in array order and sorts it when sortFunction is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using solnerex.core.attributes;
using solnerex.core.data.composition;

public abstract class AttributeAsCollection<TCollection, TAttrValue, TCollectedValue> : VersionedDataComponent, IEnumerable<TCollectedValue>
    where TCollection : ICollection<TCollectedValue>, new()
{
    protected readonly IAttribute<TAttrValue[]> attribute;
    protected readonly TCollection _collection;
    /// <summary>
    /// Version seen at the last rebuild; it starts at 0, and updateCollection rebuilds only when
    /// Version differs from it.
    /// </summary>
    protected ulong cachedVersion;

    protected abstract void updateCollection();
    protected abstract TCollectedValue AttrValConversion(TAttrValue val);

    protected AttributeAsCollection(IAttribute<TAttrValue[]> attribute)
    {
        if (attribute == null)
        {
            throw new ArgumentNullException();
        }
        this.attribute = attribute;
        _collection = new TCollection();
    }

    /// <summary>
    /// Keeps the caller's collection instead of calling new TCollection(), so AttributeAsSet can
    /// pass a HashSet built with its own comparer.
    /// </summary>
    protected AttributeAsCollection(IAttribute<TAttrValue[]> attribute, TCollection collection)
    {
        if (attribute == null)
        {
            throw new ArgumentNullException();
        }
        this.attribute = attribute;
        _collection = collection;
    }

    public IAttribute<TAttrValue[]> Attribute { get { return attribute; } }

    /// <summary>
    /// A change to either this component or the attribute changes the sum: base 3 and attribute 5
    /// give 8, and the attribute moving to 6 gives 9, which triggers a rebuild.
    /// </summary>
    public override ulong Version { get { return base.Version + attribute.Version; } }

    public int Count { get { return collection.Count; } }

    public bool Has(TCollectedValue val)
    {
        return collection.Contains(val);
    }

    /// <summary>
    /// Every read refreshes first, so Count and Has reflect the attribute's current array.
    /// </summary>
    protected TCollection collection
    {
        get
        {
            updateCollection();
            return _collection;
        }
    }

    /// <summary>
    /// Converts fresh each time from attribute.Value, so it never uses or refreshes the cache. A
    /// null array yields nothing.
    /// </summary>
    public IEnumerator<TCollectedValue> GetEnumerator()
    {
        if (attribute.Value != null)
        {
            foreach (var val in attribute.Value)
            {
                yield return AttrValConversion(val);
            }
        }
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
}

/// <summary>
/// Identity conversion for lists whose items are the attribute's own element type.
/// </summary>
public abstract class AttributeAsList<TAttrValue> :
    AttributeAsList<TAttrValue, TAttrValue>
{
    protected AttributeAsList(ReadOnlyAttribute<TAttrValue[]> attribute)
        : base(attribute)
    {

    }

    protected override TAttrValue AttrValConversion(TAttrValue val)
    {
        return val;
    }
}

public abstract class AttributeAsList<TAttrValue, TCollectedValue> :
    AttributeAsCollection<List<TCollectedValue>, TAttrValue, TCollectedValue>
{
    /// <summary>
    /// When null, the list keeps the attribute array's order.
    /// </summary>
    protected Comparison<TCollectedValue> sortFunction;

    protected AttributeAsList(ReadOnlyAttribute<TAttrValue[]> attribute) : base(attribute)
    {

    }

    protected override void updateCollection()
    {
        if (cachedVersion != Version)
        {
            cachedVersion = Version;

            // Cleared before refilling, so a null attribute array leaves an empty list rather than
            // stale items.
            _collection.Clear();
            if (attribute.Value != null)
            {
                for (var i = 0; i < attribute.Value.Length; i++)
                {
                    _collection.Add(AttrValConversion(attribute.Value[i]));
                }

                if (sortFunction != null)
                {
                    _collection.Sort(sortFunction);
                }
            }
        }
    }
}
