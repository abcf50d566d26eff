/*
 * JSON-mapped response: ClientEventResponder matches triggers against Event, runs the Action array
 * in its order, and uses Handle as the key for install and uninstall.
 */
using solnerex.core.eventTriggers.clientActions;
using solnerex.core.eventTriggers.clientEvents;
using JsonFx.Json;
using System;

namespace solnerex.core.eventTriggers
{
    // All actions will be performed when the trigger is satisfied
    public class ClientEventResponse
    {
        [JsonName("event")]
        public ClientEvent Event;

        [JsonName("action")]
        public ClientAction[] Action;

        [JsonName("handle")]
        public ClientEventResponseID Handle;

        public override string ToString()
        {
            return "ClientEventResponse";
        }
    }
}
