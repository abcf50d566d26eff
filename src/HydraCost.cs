/*
 * Exposes a card cost stored in a nullable int attribute, typed and through the untyped
 * IAttributeComponent interface, and folds the attribute's version into its own so cached
 * consumers notice cost changes.
 */
using solnerex.core.attributes;
using solnerex.core.data.composition;

public class HydraCost : VersionedDataComponent,
                         IAttributeComponent<int?>
{
    private IAttribute<int?> attribute;

    public HydraCost(IAttribute<int?> cost)
    {
        attribute = cost;
    }

    public virtual IAttribute<int?> Attribute
    {
        get { return attribute; }
    }

    public virtual int? Value
    {
        get { return attribute.Value; }
    }

    object IAttributeComponent.Value { get { return Value; } }

    IAttribute IAttributeComponent.Attribute { get { return Attribute; } }

    protected virtual void destroy()
    {
        attribute = null;
    }

    public override ulong Version
    {
        get { return base.Version + attribute.Version; }
    }
}
