/*
 * Adds the JSON "status" and "presence" fields to the chat user info of a roster friend.
 */
using solnerex.core.chat.serialization;
using JsonFx.Json;

namespace solnerex.core.social.data {
    public class FriendRosterEntry : ChatUserInfo {
        [JsonName("status")]
        public FriendListStatus Status;

        [JsonName("presence")]
        public string Presence;
    }
}
