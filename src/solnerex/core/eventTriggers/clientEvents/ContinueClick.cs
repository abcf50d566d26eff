/*
 * Event matched by ConfirmClickTrigger; as a StateCheckEvent, its state checks must also pass.
 */
using JsonFx.Json;

namespace solnerex.core.eventTriggers.clientEvents
{
    public class ContinueClick : StateCheckEvent
    {
        [JsonName("phase")]
        public readonly string Phase;

        public ContinueClick(string phase)
        {
            Phase = phase;
        }
    }
}
