/*
 * Exposes an array-valued attribute as a HashSet for fast membership tests, rebuilt only when the
 * summed Version changes. Duplicate array elements collapse into one entry, so Count can be
 * smaller than the array length. Enumeration still yields every element, duplicates included,
 * because it reads the array directly.
 */
using System.Collections.Generic;
using solnerex.core.attributes;

public class AttributeAsSet<TAttrValue> :
    AttributeAsSet<TAttrValue, TAttrValue>
{
    public AttributeAsSet(IAttribute<TAttrValue[]> attribute) : base(attribute)
    {

    }

    public AttributeAsSet(IAttribute<TAttrValue[]> attribute, EqualityComparer<TAttrValue> comparer) :
        base(attribute, comparer)
    {

    }

    /// <summary>
    /// Identity conversion, so the set holds the attribute's elements unchanged.
    /// </summary>
    protected override TAttrValue AttrValConversion(TAttrValue val)
    {
        return val;
    }
}

public abstract class AttributeAsSet<TAttrValue, TCollectedValue> :
    AttributeAsCollection<HashSet<TCollectedValue>, TAttrValue, TCollectedValue>
{
    protected AttributeAsSet(IAttribute<TAttrValue[]> attribute) :
        base(attribute, new HashSet<TCollectedValue>())
    {

    }

    /// <summary>
    /// The comparer decides which converted values count as duplicates and what Has matches.
    /// </summary>
    protected AttributeAsSet(IAttribute<TAttrValue[]> attribute, EqualityComparer<TCollectedValue> comparer) :
        base(attribute, new HashSet<TCollectedValue>(comparer))
    {

    }

    protected override void updateCollection()
    {
        if (cachedVersion != Version)
        {
            cachedVersion = Version;

            // Cleared even when the new array is null, which leaves the set empty.
            _collection.Clear();
            if (attribute.Value != null)
                for (var i = 0; i < attribute.Value.Length; i++)
                {
                    _collection.Add(AttrValConversion(attribute.Value[i]));
                }
        }
    }
}
