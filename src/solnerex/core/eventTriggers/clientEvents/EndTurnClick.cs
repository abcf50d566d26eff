/*
 * Event matched by PassClickTrigger; as a StateCheckEvent, its state checks must also pass.
 */
using JsonFx.Json;

namespace solnerex.core.eventTriggers.clientEvents
{
    public class EndTurnClick : StateCheckEvent
    {
        [JsonName("phase")]
        public readonly string Phase;

        public EndTurnClick(string phase)
        {
            Phase = phase;
        }
    }
}
