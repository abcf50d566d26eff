/*
 * A player entity bound to an account ID, and it is its own owning player.
 */
using solnerex.core.account;
using offlinePlay.offlineEntities;

namespace zen.src.match.offlinePlay.Entities
{
    public class OfflinePlayerEntity : OfflineEntity
    {
        public readonly AccountID AccountID;

        public OfflinePlayerEntity(AccountID accountID, string name) : base(name)
        {
            AccountID = accountID;
            OwningPlayer = this;
        }
    }
}
