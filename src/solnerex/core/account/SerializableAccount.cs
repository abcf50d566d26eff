using core.data.JSON;
using solnerex.core.attributes;
using JsonFx.Json;

namespace solnerex.core.account {

    /// <summary>
    /// Account data as sent by the server.
    /// </summary>
    [SolnerexJsonMessage(false)]
    public class SerializableAccount {

        /// <summary>
        /// These keys are the server's field names; changing a JsonName breaks parsing of server
        /// messages.
        /// </summary>
        [JsonName("username")]
        public string Username;

        [JsonName("accountID")]
        public AccountID AccountID;

        [JsonName("attributes")]
        public MutableAttributes Attributes;
    }
}
