namespace solnerex.core.prefabs {
    /// <summary>
    /// Ability to match metadata of type MetaType. MetaType must be a struct.
    /// </summary>
    public interface IMetadataMatcher<MetaType> where MetaType : struct {
        /// <summary>
        /// Metadata is a struct, so it is passed by value and never null.
        /// </summary>
        bool Match(MetaType metadata);
    }
}
