using core.data.JSON;
using solnerex.core.attributes;
using JsonFx.Json;

namespace solnerex.core.account.messages.incoming {

    /// <summary>
    /// Message when an attribute of an account has been removed.
    /// </summary>
    [SolnerexJsonMessage(false)]
    public class AccountPropertyRemoved : NetworkMessageEvent {

        [JsonName("accountID")]
        public AccountID AccountID;

        /// <summary>
        /// Must not be null; only its Name is used to remove the attribute from the account.
        /// </summary>
        [JsonName("attribute")]
        public IAttribute Attribute;
    }
}
