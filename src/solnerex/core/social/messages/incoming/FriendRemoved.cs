/*
 * Incoming event whose "accountID" JSON field names the account that was removed.
 */
using solnerex.core.account;
using JsonFx.Json;

namespace solnerex.core.social.messages.incoming {
    [global::core.data.JSON.SolnerexJsonMessage(false)]
    public class FriendRemoved : NetworkMessageEvent {
        [JsonName("accountID")]
        public AccountID AccountID;
    }
}
