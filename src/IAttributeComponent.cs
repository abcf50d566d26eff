/// <summary>
/// Exposes an attribute and its value as a versioned model; the covariant generic form hides both
/// with versions typed as T.
/// </summary>
public interface IAttributeComponent : IVersionedModel {
    solnerex.core.attributes.IAttribute Attribute { get; }
    object Value { get; }
}

public interface IAttributeComponent<out T> : IAttributeComponent, IVersionedModel {
    new solnerex.core.attributes.IAttribute<T> Attribute { get; }
    new T Value { get; }
}
