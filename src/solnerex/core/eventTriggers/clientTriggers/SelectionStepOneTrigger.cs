using solnerex.core.archetypes;
using solnerex.core.eventTriggers.clientEvents;
using solnerex.core.match;

namespace solnerex.core.eventTriggers.clientTriggers
{
    public sealed class SelectionStepOneTrigger : ClientTrigger
    {
        private readonly ArchetypeID archetypeID;
        private readonly EntityID entityID;
		
        public SelectionStepOneTrigger(ArchetypeID archetypeID, EntityID entityID)
        {
            this.archetypeID = archetypeID;
            this.entityID = entityID;
        }

        /// <summary>
        /// Verify if a SelectionStepOne click matches this trigger.
        /// If the SelectionStepOne's archetypeID is set, it matches when it equals
        /// this trigger's archetypeID. Otherwise, if its entityID is set, it matches
        /// when it equals this trigger's entityID. Otherwise it always matches.
		/// 
		/// If the SelectionStepOne has a Reverse flag, the result is inverted.
        /// </summary>
        /// <param name="clientEvent">Client event</param>
        /// <returns>Whether the client event matches this trigger</returns>
        protected override bool matches(ClientEvent clientEvent)
        {
            SelectionStepOne ce = clientEvent as SelectionStepOne;
            if (ce == null)
            {
                return false;
            }
			
            bool match;
            // ArchetypeID takes precedence. Once it is set, EntityID is not compared even if it is
            // also set.
            if (ce.ArchetypeID != null)
            {
                match = ce.ArchetypeID == archetypeID;
            }
            else if (ce.EntityID != null)
            {
                match = ce.EntityID == entityID;
            }
            else
            {
                match = true;
            }
			
            // Reversal also flips the catch-all case, so a reversed event with both IDs null never
            // matches.
            if (ce.IsReverse)
            {
                match = !match;
            }
			
            return match;
        }

        public override string ToString()
        {
            return string.Format
            (
               "{0}(archetypeID={1}, entityID={2})",
               "SelectionStepOneTrigger",
               archetypeID,
               entityID
            );
        }
    }
}
