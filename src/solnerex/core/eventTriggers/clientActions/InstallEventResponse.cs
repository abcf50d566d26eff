/*
 * Client action wrapping a whole ClientEventResponse, so a response's actions can carry further
 * responses, each with its own handle.
 */
using solnerex.core.localization;
using JsonFx.Json;

namespace solnerex.core.eventTriggers.clientActions
{
    public class InstallEventResponse : ClientAction
    {
        [JsonName("eventResponse")]
        public readonly ClientEventResponse EventResponse;

        public InstallEventResponse(ClientEventResponse eventResponse)
        {
            EventResponse = eventResponse;
        }
    }
}
