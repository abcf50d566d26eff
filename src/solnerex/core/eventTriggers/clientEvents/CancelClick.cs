/*
 * Event matched by CancelClickTrigger; a null or empty phase matches any trigger phase.
 */
using JsonFx.Json;

namespace solnerex.core.eventTriggers.clientEvents
{
    public class CancelClick : ClientEvent
    {
        [JsonName("phase")]
        public readonly string Phase;

        public CancelClick(string phase)
        {
            Phase = phase;
        }
    }
}
