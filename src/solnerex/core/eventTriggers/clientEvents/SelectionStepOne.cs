/*
 * Event for the first selection step, matched by SelectionStepOneTrigger: a set ArchetypeID must
 * equal the trigger's; otherwise a set EntityID must equal the trigger's; otherwise it matches
 * any. IsReverse then inverts the result.
 */
using solnerex.core.archetypes;
using solnerex.core.match;
using JsonFx.Json;
using System;

namespace solnerex.core.eventTriggers.clientEvents
{
    public class SelectionStepOne : ClientEvent
    {
        [JsonName("archetypeID")]
        public readonly ArchetypeID ArchetypeID;

        [JsonName("entityID")]
        public readonly EntityID EntityID;
		
		[JsonName("isReverse")]
        public readonly bool IsReverse;
		
        public SelectionStepOne(ArchetypeID archetypeID, EntityID entityID, bool isReverse)
        {
            ArchetypeID = archetypeID;
            EntityID = entityID;
            IsReverse = isReverse;
        }

        /// <summary>
        /// Gives e.g. SelectionStepOne(archetypeID=&lt;id&gt;, entityID=, isReverse=True); a null
        /// ID prints as empty text.
        /// </summary>
        public override string ToString()
        {
            return String.Format(
                "{0}(archetypeID={1}, entityID={2}, isReverse={3})",
                "SelectionStepOne",
                ArchetypeID,
                EntityID,
				IsReverse
            );
        }
    }
}
