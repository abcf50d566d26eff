/*
 * Incoming event whose "friend" field holds the chat user info tied to a declined invitation.
 */
using solnerex.core.chat.serialization;
using JsonFx.Json;

namespace solnerex.core.social.messages.incoming {
    [global::core.data.JSON.SolnerexJsonMessage(false)]
    public class FriendDeclined : NetworkMessageEvent {
        [JsonName("friend")]
        public ChatUserInfo Friend;
    }
}
