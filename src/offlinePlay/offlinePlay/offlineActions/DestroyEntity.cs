/*
 * Takes the target entity out of its location and out of the entity table, then emits
 * EntityDestroyed with its ID.
 */
using solnerex.core.match.messages;
using offlinePlay.offlineActions;

namespace offlinePlay.offlinePlay.offlineActions
{
    public class DestroyEntity : OfflineAction
    {
        public DestroyEntity()
        {

        }

        public override System.Collections.Generic.IEnumerable<OfflineAction> execute()
        {
            context.Target.MoveTo(null);
            Entities.Remove(context.Target.EntityID);

            // Target is still held by the context, so its ID stays readable after the table entry
            // is removed.
            yield return OfflineActionDecorators.Send(new EntityDestroyed() { EntityID = context.Target.EntityID });
        }
    }
}
