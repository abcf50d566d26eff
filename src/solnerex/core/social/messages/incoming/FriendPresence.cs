/*
 * Incoming event pairing an account, from the "accountID" field, with a presence string taken from
 * the "presence" field.
 */
using solnerex.core.account;
using JsonFx.Json;

namespace solnerex.core.social.messages.incoming {
    [global::core.data.JSON.SolnerexJsonMessage(false)]
    public class FriendPresence : NetworkMessageEvent {
        [JsonName("accountID")]
        public AccountID AccountID;

        [JsonName("presence")]
        public string Presence;
    }
}
