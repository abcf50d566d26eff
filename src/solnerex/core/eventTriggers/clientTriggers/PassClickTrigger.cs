/*
 * Trigger that accepts only EndTurnClick events, compared by their phase string.
 */
using solnerex.core.eventTriggers.clientEvents;

namespace solnerex.core.eventTriggers.clientTriggers
{
    public sealed class PassClickTrigger : ClientTrigger
    {
        private readonly string phase;

        public PassClickTrigger(string phase)
        {
            this.phase = phase;
        }

        protected override bool matches(ClientEvent clientEvent)
        {
            EndTurnClick ce = clientEvent as EndTurnClick;
            if (ce == null)
            {
                return false;
            }
            // A null or empty event phase is a wildcard; otherwise the trigger's phase must be
            // non-null and equal, e.g. "a" with "a" matches, but a null trigger phase with "a"
            // does not.
            if (string.IsNullOrEmpty(ce.Phase))
            {
                return true;
            }

            return (phase != null) && (phase == ce.Phase);
        }
    }
}
