/*
 * Outgoing request that accepts the invitation from one account, sent as "accountID"; the ID is
 * set once, in the constructor.
 */
using solnerex.core.account;
using JsonFx.Json;

namespace solnerex.core.social.messages.outgoing {
    [global::core.data.JSON.SolnerexJsonMessage(false)]
    public class AcceptFriendInvitation {
        [JsonName("accountID")]
        public readonly AccountID AccountID;

        public AcceptFriendInvitation(AccountID accountID) {
            AccountID = accountID;
        }
    }
}
