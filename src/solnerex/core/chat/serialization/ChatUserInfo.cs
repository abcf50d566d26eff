/*
 * JSON-mapped pair of a chat user's account ID and display name.
 */
using solnerex.core.account;
using JsonFx.Json;

namespace solnerex.core.chat.serialization {
    public class ChatUserInfo {

        [JsonName("accountID")]
        public AccountID AccountID;

        [JsonName("displayName")]
        public string DisplayName;
    }
}
