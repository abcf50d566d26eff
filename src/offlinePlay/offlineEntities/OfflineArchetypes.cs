/*
 * Unity component that registers the archetypes a subclass provides, keyed by ID, when Awake runs.
 * It then looks them up and creates entities from them.
 */
using System.Collections.Generic;
using UnityEngine;
using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.localization;
using solnerex.core.match;
using solnerex.core.attributes;
using offlinePlay.offlinePlay.offlineActions.actionDecorators;

namespace offlinePlay.offlineEntities
{
    public abstract class OfflineArchetypes : MonoBehaviour
    {
        Dictionary<solnerex.core.archetypes.ArchetypeID, OfflineArchetype> archetypes =
            new Dictionary<ArchetypeID, OfflineArchetype>();

        protected OfflineArchetypes()
        {
        }

        public void Awake()
        {
            foreach (var offlineArchetype in AllArchetypes())
            {
                // Dictionary.Add throws ArgumentException on a repeated key, so every archetype
                // must have a distinct ArchetypeID.
                archetypes.Add(offlineArchetype.ArchetypeID, offlineArchetype);
            }
        }

        protected abstract IEnumerable<OfflineArchetype> AllArchetypes();

        public OfflineArchetype Get(ArchetypeID archetypeID)
        {
            // The indexer throws KeyNotFoundException for an unknown ID, including any lookup made
            // before Awake has filled the table.
            return archetypes[archetypeID];
        }

        public OfflineEntity CreateEntity(ArchetypeID archetypeID, OfflineEntity parent,
            OfflinePlayerEntity player = null, int positionInParent = -1)
        {
            return CreateEntity(Get(archetypeID), parent, player, positionInParent);
        }

        public OfflineEntity CreateEntity(OfflineArchetype archetype, OfflineEntity parent,
            OfflinePlayerEntity player = null, int positionInParent = -1)
        {
            // The new entity gets the archetype and an empty name, then is placed under the
            // parent; a position of -1 is passed through to MoveTo unchanged.
            var offlineEntity = new OfflineEntity(player, archetype, string.Empty);
            offlineEntity.MoveTo(parent, positionInParent);
            return offlineEntity;
        }
    }
}
