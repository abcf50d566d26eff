/*
 * Network message that carries an account ID, serialized under the JSON key accountID.
 */
using core.data.JSON;
using solnerex.core.account;

namespace cardinal.src.match.selection
{
    [SolnerexJsonMessage(false)]
    public class PlayerTimedOut : NetworkMessageEvent
    {
        [JsonFx.Json.JsonName("accountID")]
        public AccountID AccountID;
    }
}
