/*
 * Incoming JSON network message that holds an array of account IDs read from its accountIDs field.
 */
using core.data.JSON;
using solnerex.core.account;
using JsonFx.Json;

namespace cardinal.match.spectator.messages.incoming
{
    [SolnerexJsonMessage(false)]
    public class BeingObservedBy : NetworkMessageEvent
    {
        [JsonName("accountIDs")]
        public AccountID[] AccountIds;
    }
}
