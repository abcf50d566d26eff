using core.data.JSON;
using solnerex.core.attributes;
using JsonFx.Json;

namespace solnerex.core.account.messages.incoming {

    /// <summary>
    /// Message when attributes of an account have been updated.
    /// </summary>
    [SolnerexJsonMessage(false)]
    public class AccountPropertiesUpdated : NetworkMessageEvent {

        /// <summary>
        /// Must match the signed-in account's ID, otherwise WargAccountSource throws instead of
        /// applying the attributes.
        /// </summary>
        [JsonName("accountID")]
        public AccountID AccountID;

        [JsonName("attributes")]
        public MutableAttributes Attributes;
    }
}
