/*
 * Incoming chat event carrying a private message, the sender and recipient user info, a purpose
 * string and whether the target was online, each mapped to the JSON field named in its attribute.
 */
using core.data.JSON;
using solnerex.core.chat.serialization;
using JsonFx.Json;

namespace solnerex.core.chat.messages.incoming {
    [SolnerexJsonMessage(false)]
    public class NotifyPrivateChat : NetworkMessageEvent {

        [JsonName("userInfo")]
        public ChatUserInfo UserInfo;

        [JsonName("toUserInfo")]
        public ChatUserInfo ToUserInfo;

        [JsonName("message")]
        public string Message;

        [JsonName("purpose")]
        public string Purpose;

        [JsonName("targetWasOnline")]
        public bool TargetWasOnline;
    }
}
