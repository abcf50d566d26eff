/*
 * JSON entry pairing an account ID with a username; ObserverModel keys observers by the ID and
 * searches them by name.
 */
using core.data.JSON;
using solnerex.core.account;
using JsonFx.Json;

namespace cardinal.src.match.spectator.messages.incoming
{
    [SolnerexJsonMessage(false)]
    public class HydraObserverInfo : NetworkMessageEvent
    {
        [JsonName("accountID")]
        public AccountID AccountID;
        [JsonName("username")]
        public string Username;
    }
}
