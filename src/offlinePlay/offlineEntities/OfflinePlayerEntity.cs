/*
 * Represents a player as an entity that owns itself and is tied to an account id.
 */
using solnerex.core.account;

namespace offlinePlay.offlineEntities {
    public class OfflinePlayerEntity : OfflineEntity {
        public readonly AccountID AccountID;
        public OfflinePlayerEntity(AccountID accountID, string name) : base(name) {
            AccountID = accountID;
            // Set after the base constructor, which leaves OwningPlayer null.
            OwningPlayer = this;
        }
    }
}
