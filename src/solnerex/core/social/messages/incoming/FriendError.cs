/*
 * Incoming event carrying a localizable text in its "msg" field; ToString appends that text, cast
 * to string, after the base description.
 */
using solnerex.core.localization;
using JsonFx.Json;

namespace solnerex.core.social.messages.incoming {
    [global::core.data.JSON.SolnerexJsonMessage(false)]
    public class FriendError : NetworkMessageEvent {
        [JsonName("msg")]
        public LocalizableText Message;

        public override string ToString() {
            return "[" + base.ToString() + " | Message: " + (string)Message + "]";
        }
    }
}
