/*
 * Base for triggers: Matches handles the generic event kinds (any, never, OR, state-checked)
 * itself and passes the rest to the subclass's matches. OR events recurse through Matches, so
 * wildcard or OR events nested inside them also work.
 */
using solnerex.core.eventTriggers.clientEvents;
using solnerex.core.endorsement;

namespace solnerex.core.eventTriggers.clientTriggers
{
    public abstract class ClientTrigger : Request
    {
        protected ClientTrigger()
        {
        }

        public bool Matches(ClientEvent clientEvent)
        {
            if (clientEvent is AnyClientEvent)
                return true;

            if (clientEvent is NeverClientEvent)
                return false;

            if (clientEvent is OrClientEvent)
            {
                OrClientEvent orEvt = (OrClientEvent)clientEvent;
                bool match = false;
                var subevents = orEvt.Subevents;
                // Stops at the first matching subevent, because match is set in the increment step
                // and tested before the next pass; an empty OR yields false.
                for (int i = 0; !match && i < subevents.Count; match = Matches(subevents[i]), i++);
                return match;
            }

            if (clientEvent is StateCheckEvent)
            {
                StateCheckEvent sce = (StateCheckEvent)clientEvent;
                // The && skips Allowed when the subclass rejects the event.
                return matches(clientEvent) && sce.Allowed();
            }

            return matches(clientEvent);
        }

        public override string ToString()
        {
            return "ClientTrigger";
        }

        protected abstract bool matches(ClientEvent clientEvent);
    }
}
