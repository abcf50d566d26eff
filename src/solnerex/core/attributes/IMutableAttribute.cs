namespace solnerex.core.attributes
{
    /// <summary>
    /// An attribute changed in place, so every holder of it sees the change.
    /// </summary>
    public interface IMutableAttribute : IAttribute
    {
        /// <summary>
        /// Takes the values of the given attribute, which must hold the same value type.
        /// </summary>
        void Set(IAttribute attribute);

        void Clear();
    }
}
