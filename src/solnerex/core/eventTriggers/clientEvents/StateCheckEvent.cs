/*
 * Base for events that also need every ConditionalState in StateChecks to be satisfied before a
 * trigger matches them.
 */
using solnerex.core.eventTriggers.conditional;
using JsonFx.Json;
using System.Collections.Generic;

namespace solnerex.core.eventTriggers.clientEvents
{
    public abstract class StateCheckEvent : ClientEvent
    {
        [JsonName("stateChecks")]
        public List<ConditionalState> StateChecks;

        protected StateCheckEvent()
        {
        }

        public bool Allowed()
        {
            // Starts true, so an empty list allows; the loop stops at the first unsatisfied check
            // and skips later Satisfied calls.
            bool allowed = true;
            foreach (ConditionalState conditionalState in StateChecks)
            {
                allowed &= conditionalState.Satisfied();
                if (!allowed) break;
            }
            return allowed;
        }
    }
}
