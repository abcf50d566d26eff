/*
 * Outgoing request that declines the invitation from one account, sent as "accountID"; the ID is
 * set once, in the constructor.
 */
using solnerex.core.account;
using JsonFx.Json;

namespace solnerex.core.social.messages.outgoing {
    [global::core.data.JSON.SolnerexJsonMessage(false)]
    public class DeclineFriendInvitation {
        [JsonName("accountID")]
        public readonly AccountID AccountID;

        public DeclineFriendInvitation(AccountID accountID) {
            AccountID = accountID;
        }
    }
}
