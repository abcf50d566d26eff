/*
 * Outgoing request that invites a player by display name, sent as "displayName" and set once in
 * the constructor.
 */
using JsonFx.Json;

namespace solnerex.core.social.messages.outgoing {
    [global::core.data.JSON.SolnerexJsonMessage(false)]
    public class CreateFriendInvitation {
        [JsonName("displayName")]
        public readonly string DisplayName;

        public CreateFriendInvitation(string displayName) {
            DisplayName = displayName;
        }
    }
}
