/*
 * Exposes the edict charge count from a read-only attribute set, with a missing (null) value read
 * as 0, and adds the attribute's version to its own so subscribers see charge changes.
 */
using cardinal.src.edicts;
using solnerex.core.attributes;
using solnerex.core.data.composition;
using solnerex.core.events;
using cardinal.src.data;
using hydra.adventure;
using hydra.attributes;
using hydra;

public class HydraEdictCharges : VersionedDataComponent
{
    private readonly ReadOnlyAttribute<int?> attribute;

    public HydraEdictCharges(ReadOnlyAttributes attributes)
    {
        attribute = attributes.GetAttribute<int?>(HydraAttributes.HydraEdictCharges);
    }

    public int Charges { get { return attribute.Value ?? 0; } }

    public override ulong Version { get { return base.Version + attribute.Version; } }
}
