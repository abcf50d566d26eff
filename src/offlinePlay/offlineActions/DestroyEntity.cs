/*
 * Takes the target out of play by moving it to a null parent and removing its ID from Entities,
 * then sends EntityDestroyed with that ID.
 */
using System.Collections.Generic;
using solnerex.core.util;
using solnerex.core.match;
using solnerex.core.match.selection;
using System.Linq.Expressions;
using solnerex.core.match.messages;
using offlinePlay.offlineContext;
using offlinePlay.offlineEntities;
using solnerex.core.match.selection.messages.outgoing;
using offlinePlay.offlineActions;

namespace offlinePlay.offlineActions
{
    public class DestroyEntity : OfflineAction
    {
        public DestroyEntity() { }
        public override IEnumerable<OfflineAction> execute()
        {
            context.Target.MoveTo(null, 0);
            Entities.Remove(context.Target.EntityID);
            // The context still holds the target, so its ID stays readable after the registry
            // removal.
            yield return new EntityDestroyed
            {
                EntityID = context.Target.EntityID
            }.Send();
        }
    }
}
