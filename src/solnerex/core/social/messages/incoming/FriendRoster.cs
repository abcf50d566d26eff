/*
 * Incoming event carrying the whole friend roster as an array of entries in its "roster" field.
 */
using solnerex.core.social.data;
using JsonFx.Json;

namespace solnerex.core.social.messages.incoming {
    [global::core.data.JSON.SolnerexJsonMessage(false)]
    public class FriendRoster : NetworkMessageEvent {
        [JsonName("roster")]
        public FriendRosterEntry[] Roster;
    }
}
