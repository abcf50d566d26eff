/*
 * Wraps one archetype's "new" status for subscribers. Version adds the shared provider's version,
 * so subscribers update whenever any archetype's status changes, and Acknowledge forwards to that
 * provider.
 */
using solnerex.core.archetypes;
using solnerex.core.data.composition;

namespace hydra.collection.data
{
    public class NewItemData : VersionedDataComponent
    {
        private readonly ArchetypeID archetypeID;
        private readonly CardinalNewArchetypes newArchetypes;

        public NewItemData(ArchetypeID archetypeID)
        {
            this.archetypeID = archetypeID;
            // Found once at construction and kept for the component's life.
            this.newArchetypes = solnerex.core.Finder.FindOrThrow<CardinalNewArchetypes>();
        }

        public override ulong Version { get { return base.Version + newArchetypes.Version; } }
        public bool IsNew { get { return newArchetypes.IsArchetypeNew(this.archetypeID); } }

        public void Acknowledge()
        {
            this.newArchetypes.Acknowledge(archetypeID);
        }
    }
}
