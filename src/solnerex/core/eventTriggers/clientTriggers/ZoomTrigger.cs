/*
 * Trigger that accepts only ZoomEntity events whose entity is unset or equal to this trigger's
 * entity.
 */
using solnerex.core.eventTriggers.clientEvents;
using solnerex.core.match;

namespace solnerex.core.eventTriggers.clientTriggers
{
    public sealed class ZoomTrigger : ClientTrigger
    {
        private readonly EntityID entityID;

        public ZoomTrigger(EntityID entityID)
        {
            this.entityID = entityID;
        }

        protected override bool matches(ClientEvent clientEvent)
        {
            bool match = false;

            ZoomEntity ce = clientEvent as ZoomEntity;
            if (ce == null)
            {
                match = false;
            }
            else if (ce.EntityID == null)
            {
                // A null EntityID in the event acts as a wildcard for every ZoomTrigger.
                match = true;
            }
            else
            {
                // Uses EntityID's == operator, so the result follows whatever equality that type
                // defines.
                match = ce.EntityID == entityID;
            }

            return match;
        }
    }
}
