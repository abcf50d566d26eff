/*
 * Event for the second selection step, holding an optional source archetype, sets of archetypes
 * and entities ruled out as targets, and a reverse flag. SelectionStepTwoTrigger fails it when a
 * set ArchetypeID differs from the trigger's source, or when the trigger's target archetype or
 * entity is in one of the sets; IsReverse inverts the outcome.
 */
using solnerex.core.archetypes;
using solnerex.core.data.readonlyWrappers;
using solnerex.core.match;
using JsonFx.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace solnerex.core.eventTriggers.clientEvents
{
    public class SelectionStepTwo : ClientEvent
    {
        [JsonName("archetypeID")]
        public readonly ArchetypeID ArchetypeID;

        /// <summary>
        /// The raw array mapped from JSON; the constructor builds the public set below from it, and
        /// that set is what matching reads.
        /// </summary>
        [JsonName("invalidTargets")]
        private readonly ArchetypeID[] invalidTargets;
        public readonly ReadOnlyHashSet<ArchetypeID> InvalidTargets;

        [JsonName("invalidEntityIDs")]
        private readonly EntityID[] invalidEntityIDs;
        public readonly ReadOnlyHashSet<EntityID> InvalidEntityIDs;

        [JsonName("isReverse")]
        public readonly bool IsReverse;
		
        public SelectionStepTwo(ArchetypeID archetypeID,
                                ArchetypeID[] invalidTargets,
                                EntityID[] invalidEntityIDs,
                                bool isReverse)
        {
            this.ArchetypeID = archetypeID;

            this.invalidTargets = invalidTargets;
            // A null array becomes an empty set, so the trigger's Contains calls never meet null;
            // duplicates in a non-null array collapse by the ID type's equality, e.g. [e1, e1]
            // gives {e1}.
            if (invalidTargets == null)
            {
                InvalidTargets = new ReadOnlyHashSet<ArchetypeID>();
            }
            else
            {
                InvalidTargets = new ReadOnlyHashSet<ArchetypeID>(new HashSet<ArchetypeID>(this.invalidTargets));
            }

            this.invalidEntityIDs = invalidEntityIDs;
            if (invalidEntityIDs == null)
            {
                InvalidEntityIDs = new ReadOnlyHashSet<EntityID>();
            }
            else
            {
                InvalidEntityIDs = new ReadOnlyHashSet<EntityID>(new HashSet<EntityID>(this.invalidEntityIDs));
            }

            this.IsReverse = isReverse;
        }

        public override string ToString()
        {
            // Prints one field per tab-indented line, with each set as comma-joined IDs in
            // brackets, e.g. invalidTargets=[] for an empty set; set order follows HashSet
            // enumeration.
            return String.Format(string.Format
                (
                    "{0}(\n\tarchetypeID={1}\n\tinvalidTargets={2}\n\tinvalidEntities={3}\n\tisReverse={4})",
                    "SelectionStepTwo",
                    ArchetypeID,
                    (InvalidTargets != null) ? string.Format("[{0}]", string.Join(",", InvalidTargets.Select(target => target.ToString()).ToArray())) : "NULL",
                    (InvalidEntityIDs != null) ? string.Format("[{0}]", string.Join(",", InvalidEntityIDs.Select(entity => entity.ToString()).ToArray())) : "NULL",
		            IsReverse
                )
            );
        }
    }
}
