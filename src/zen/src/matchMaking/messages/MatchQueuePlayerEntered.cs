/*
 * Network message event whose only payload is one account ID, read from the JSON key accountID.
 */
using core.data.JSON;
using solnerex.core.account;
using JsonFx.Json;

namespace zen.src.matchMaking.messages
{
    [SolnerexJsonMessage(false)]
    public class MatchQueuePlayerEntered : NetworkMessageEvent
    {
        [JsonName("accountID")]
        public AccountID accountID;
    }
}
