/*
 * Outgoing request that sets the player's own presence, sent as the "status" string and fixed at
 * construction.
 */
using JsonFx.Json;

namespace solnerex.core.social.messages.outgoing {
    [global::core.data.JSON.SolnerexJsonMessage(false)]
    public class SetCurrentPresence {
        [JsonName("status")]
        public readonly string Status;

        public SetCurrentPresence(string status) {
            Status = status;
        }
    }
}
