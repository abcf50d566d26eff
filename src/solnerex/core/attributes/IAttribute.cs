namespace solnerex.core.attributes
{
    /// <summary>
    /// One keyed value of an attribute set. Name is the key of the attribute's definition, and
    /// Version goes up on every change, so holders can tell when to redraw.
    /// </summary>
    public interface IAttribute
    {
        int Name { get; }

        object Value { get; }

        ulong Version { get; }
    }

    public interface IAttribute<out T> : IAttribute
    {
        new T Value { get; }

        T OriginalValue { get; }

        T ModValue { get; }
    }
}
