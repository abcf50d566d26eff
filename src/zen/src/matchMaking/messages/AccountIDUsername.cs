/*
 * JSON message type pairing an account ID with a username under the keys accountID and username;
 * it is used for ReconnectableGame players.
 */
using core.data.JSON;
using solnerex.core.account;
using JsonFx.Json;

namespace zen.src.matchMaking.messages
{
    [SolnerexJsonMessage(false)]
    public class AccountIDUsername
    {
        [JsonName("accountID")]
        public AccountID accountID;

        [JsonName("username")]
        public string username;
    }
}
