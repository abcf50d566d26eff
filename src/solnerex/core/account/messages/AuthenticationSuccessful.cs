using core.data.JSON;
using solnerex.core.session;
using JsonFx.Json;

namespace solnerex.core.account.messages {

    /// <summary>
    /// Message when authenticating to a game server has succeeded.
    /// </summary>
    [SolnerexJsonMessage(false)]
    public class AuthenticationSuccessful : NetworkMessageEvent {

        [JsonName("account")]
        public SerializableAccount Account;

        [JsonName("sessionID")]
        public SessionID SessionID;

        /// <summary>
        /// Left untyped; guest registration sends it back as the guest account token.
        /// </summary>
        [JsonName("supplementaryInfo")]
        public object SupplementaryInfo;
    }
}
