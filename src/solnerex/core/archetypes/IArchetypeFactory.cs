using solnerex.core.attributes;

namespace solnerex.core.archetypes
{
    /// <summary>
    /// Builds the archetype component, with its data parts, for an ID and its attributes.
    /// </summary>
    public interface IArchetypeFactory
    {
        ArchetypeComponent Create(ArchetypeID archetypeID, MutableAttributes attributes);
    }
}
