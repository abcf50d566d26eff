/*
 * Exposes the nullable wounded flag as a component. The flag is either looked up by its key in an
 * attribute set or passed in as an attribute.
 */
using solnerex.core.attributes;
using hydra.attributes;

public class HydraIsWounded : AttributeComponent<bool?>
{
    public HydraIsWounded(ReadOnlyAttributes attributes)
        : base(attributes.GetAttribute<bool?>(HydraAttributes.HydraIsWounded)
    )
    {
    }

    public HydraIsWounded(ReadOnlyAttribute<bool?> IsWoundedAttr)
        : base(IsWoundedAttr)
    {
    }
}
