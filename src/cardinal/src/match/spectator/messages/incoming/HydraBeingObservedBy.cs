/*
 * Incoming JSON network message carrying an array of observer entries from its observers field.
 */
using core.data.JSON;
using JsonFx.Json;

namespace cardinal.src.match.spectator.messages.incoming
{
    [SolnerexJsonMessage(false)]
    public class HydraBeingObservedBy : NetworkMessageEvent
    {
        [JsonName("observers")]
        public HydraObserverInfo[] Observers;
    }
}
