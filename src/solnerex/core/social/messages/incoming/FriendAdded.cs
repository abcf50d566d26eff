/*
 * Incoming event whose JSON "friend" field holds the roster entry of an added friend.
 */
using solnerex.core.social.data;
using JsonFx.Json;

namespace solnerex.core.social.messages.incoming {
    [global::core.data.JSON.SolnerexJsonMessage(false)]
    public class FriendAdded : NetworkMessageEvent {
        [JsonName("friend")]
        public FriendRosterEntry Friend;
    }
}
