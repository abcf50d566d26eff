using solnerex.core.eventTriggers.clientEvents;

namespace solnerex.core.eventTriggers.clientTriggers
{
    /// <summary>
    /// Has no state: any PlayerSwapEvent matches and every other event type does not.
    /// </summary>
    public class PlayerSwapTrigger : ClientTrigger
    {
        /// <summary>
        /// Verify if an PlayerSwapEvent matches this trigger (always).
        /// </summary>
        /// <param name="clientEvent">Client event</param>
        /// <returns>Whether the client event matches this trigger</returns>
        protected override bool matches(ClientEvent clientEvent)
        {
            bool match = false;

            PlayerSwapEvent ce = clientEvent as PlayerSwapEvent;
            if(ce != null)
            {
                match = true;
            }

            return match;
        }
    }
}
