/*
 * Incoming JSON network message holding account IDs from accountIDs, which
 * StopBeingObservedByCommand removes from the observer model.
 */
using core.data.JSON;
using solnerex.core.account;
using JsonFx.Json;

namespace cardinal.match.spectator.messages.incoming
{
    [SolnerexJsonMessage(false)]
    public class StopBeingObservedBy : NetworkMessageEvent
    {
        [JsonName("accountIDs")]
        public AccountID[] AccountIds;
    }
}
