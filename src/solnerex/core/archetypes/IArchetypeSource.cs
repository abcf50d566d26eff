using solnerex.core.data.async;

namespace solnerex.core.archetypes
{
    /// <summary>
    /// Where Archetypes gets its archetypes from. All can be read once Initialized is true.
    /// </summary>
    public interface IArchetypeSource : IAsyncData, IVersionedModel
    {
        ReadOnlyDictionary<ArchetypeID, ArchetypeComponent> All { get; }
    }
}
