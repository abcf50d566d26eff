using solnerex.core.archetypes;
using solnerex.core.eventTriggers.clientEvents;
using solnerex.core.match;

namespace solnerex.core.eventTriggers.clientTriggers
{
    /// <summary>
    /// The source archetype is compared with the event's ArchetypeID. The target archetype and
    /// target entity are looked up in the event's invalid sets.
    /// </summary>
    public sealed class SelectionStepTwoTrigger : ClientTrigger
    {
        private readonly ArchetypeID sourceArchID;
        private readonly ArchetypeID targetArchID;
        private readonly EntityID targetEntityID;
		
        public SelectionStepTwoTrigger(ArchetypeID sourceArchID,
                                       ArchetypeID targetArchID,
                                       EntityID targetEntityID)
        {
            this.sourceArchID = sourceArchID;
            this.targetArchID = targetArchID;
            this.targetEntityID = targetEntityID;
        }

        /// <summary>
        /// Verify if a SelectionStepTwo click matches this trigger.
        /// If the SelectionStepTwo's archetypeID is set and differs from this trigger's
        /// source archetype, it does not match. If the target archetype is in its
        /// invalidTargets or the target entity is in its invalidEntityIDs, it does not
        /// match. Otherwise it matches.
		/// 
		/// If the SelectionStepTwo has a Reverse flag, the result is inverted.
        /// </summary>
        /// <param name="clientEvent">Client event</param>
        /// <returns>Whether the client event matches this trigger</returns>
        protected override bool matches(ClientEvent clientEvent)
        {
            SelectionStepTwo ce = clientEvent as SelectionStepTwo;
            if (ce == null)
            {
                return false;
            }
			
            bool match;
            // A null event ArchetypeID accepts any source archetype, leaving only the two
            // invalid-set checks.
            if (ce.ArchetypeID != null && ce.ArchetypeID != sourceArchID)
            {
                match = false;
            }
            else if (ce.InvalidTargets.Contains(targetArchID))
            {
                match = false;
            }
            else if (ce.InvalidEntityIDs.Contains(targetEntityID))
            {
                match = false;
            }
            else
            {
                match = true;
            }

            // Reversal flips every outcome. For example, a target listed in InvalidTargets then
            // matches, while an unlisted one does not.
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
               "{0}(sourceArchetype={1}, targetArch={2}, targetEntity={3})",
               "SelectionStepTwoTrigger",
               sourceArchID,
               targetArchID,
               targetEntityID
            );
        }
    }
}
