/*
 * Trigger that accepts only ContinueClick events, compared by their phase string.
 */
using solnerex.core.eventTriggers.clientEvents;

namespace solnerex.core.eventTriggers.clientTriggers
{
    public sealed class ConfirmClickTrigger : ClientTrigger
    {
        private readonly string phase;

        public ConfirmClickTrigger(string phase)
        {
            this.phase = phase;
        }

        protected override bool matches(ClientEvent clientEvent)
        {
            ContinueClick ce = clientEvent as ContinueClick;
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
