namespace solnerex.core.prefabs {
    /// <summary>
    /// Ability to provide metadata of type MetaType. MetaType must be a struct.
    /// </summary>
    public interface IPrefabMetadata<MetaType> : IGameObject where MetaType : struct {
        /// <summary>
        /// Returns a copy, since MetaType is a struct; edits do not affect the source.
        /// </summary>
        MetaType GetMetadata();
    }
}
