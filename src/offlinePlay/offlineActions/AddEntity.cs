/*
 * Announces the context's target entity to clients and then does the same for its children. An
 * EntityAdded message links it to its parent and owning player, and an EntityIntroduced message
 * carries its name and serialized attributes. A fresh AddEntity is then retargeted at each child.
 * The target must have a parent and an owning player, because both are dereferenced.
 */
using System.Collections.Generic;
using solnerex.core.match;
using solnerex.core.match.selection;
using System.Linq.Expressions;
using offlinePlay.offlineActions;
using solnerex.core.match.messages;
using offlinePlay.offlineContext;
using offlinePlay.offlineEntities;

namespace offlinePlay.offlineActions
{
    public class AddEntity : OfflineAction
    {
        public AddEntity()
        {
        }
        public override IEnumerable<OfflineAction> execute()
        {
            yield return new EntityAdded
            {
                EntityID = context.Target.EntityID,
                ParentEntityID = context.Target.Parent.EntityID,
                OwningPlayerID = context.Target.OwningPlayer.AccountID
            }.Send();

            yield return new EntityIntroduced
            {
                EntityID = context.Target.EntityID,
                AttributeMap = context.Target.SerializeAttributes(),
                EntityName = context.Target.Name,
            }.Send();

            foreach (var child in context.Target.Children)
            {
                // Each child gets its own AddEntity, so grandchildren are reached the same way and
                // a whole subtree is announced.
                yield return new AddEntity().Targeting(child);
            }
        }
    }
}
