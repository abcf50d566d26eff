/*
 * Incoming event whose "accountID" JSON field names the account that was unblocked.
 */
using solnerex.core.account;
using JsonFx.Json;

namespace solnerex.core.social.messages.incoming {
    [global::core.data.JSON.SolnerexJsonMessage(false)]
    public class FriendUnblocked : NetworkMessageEvent {
        [JsonName("accountID")]
        public AccountID AccountID;
    }
}
