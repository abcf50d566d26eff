/*
 * Outgoing private-chat payload holding the target account, message text and optional purpose,
 * serialized under the given JSON names. The fields are readonly and set only by the constructor,
 * and purpose defaults to null.
 */
using core.data.JSON;
using solnerex.core.account;
using JsonFx.Json;

namespace solnerex.core.chat.messages.outgoing {
    [SolnerexJsonMessage(false)]
    public class PrivateChat {
        [JsonName("accountID")]
        public readonly AccountID AccountID;

        [JsonName("message")]
        public readonly string Message;

        [JsonName("purpose")]
        public readonly string Purpose;

        public PrivateChat(AccountID accountID, string message, string purpose = null) {
            AccountID = accountID;
            Message = message;
            Purpose = purpose;
        }
    }
}
