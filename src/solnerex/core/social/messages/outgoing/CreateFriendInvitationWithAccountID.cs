/*
 * Outgoing request that invites a player by account ID rather than display name, sent as
 * "accountID"; the ID is set once, in the constructor.
 */
using solnerex.core.account;
using JsonFx.Json;

namespace solnerex.core.social.messages.outgoing {
    [global::core.data.JSON.SolnerexJsonMessage(false)]
    public class CreateFriendInvitationWithAccountID {
        [JsonName("accountID")]
        public readonly AccountID AccountID;

        public CreateFriendInvitationWithAccountID(AccountID accountID) {
            AccountID = accountID;
        }
    }
}
