/*
 * Incoming event whose "friend" field holds the chat user info of the account behind an
 * invitation.
 */
using solnerex.core.chat.serialization;
using JsonFx.Json;

namespace solnerex.core.social.messages.incoming {
    [global::core.data.JSON.SolnerexJsonMessage(false)]
    public class FriendInvitation : NetworkMessageEvent {
        [JsonName("friend")]
        public ChatUserInfo Friend;
    }
}
