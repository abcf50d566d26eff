/*
 * Outgoing request that removes one account from the friends, sent as "accountID"; the ID is set
 * once, in the constructor.
 */
using solnerex.core.account;
using JsonFx.Json;

namespace solnerex.core.social.messages.outgoing {
    [global::core.data.JSON.SolnerexJsonMessage(false)]
    public class RemoveFriend {
        [JsonName("accountID")]
        public readonly AccountID AccountID;

        public RemoveFriend(AccountID accountID) {
            AccountID = accountID;
        }
    }
}
