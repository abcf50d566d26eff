/*
 * Reads a card's premium flag from a nullable attribute, with a version that also changes when the
 * attribute changes.
 */
using System;
using solnerex.core.attributes;
using solnerex.core.data.composition;
using solnerex.core.match;
using solnerex.core;

using hydra.attributes;

public class PremiumCardData : VersionedDataComponent
{
    private readonly ReadOnlyAttribute<bool?> attribute;

    public PremiumCardData(ReadOnlyAttribute<bool?> attribute)
    {
        this.attribute = attribute;
    }

    public PremiumCardData(ReadOnlyAttributes attributes)
    {
        attribute = attributes.GetAttribute<bool?>(HydraAttributes.IsPremium);
    }

    public bool IsPremium
    {
        // Null and false both count as not premium.
        get { return attribute.Value == true; }
    }

    public override ulong Version
    {
        get
        {
            // Summing lets version-based caches notice changes to the attribute.
            var result = base.Version;
            result += attribute.Version;
            return result;
        }
    }
}
