/*
 * Moves the context's target under a destination entity, then yields a send of an EntityMoved
 * message to the client.
 */
using System.Collections.Generic;
using solnerex.core.attributes.messages;
using offlinePlay.offlineActions;
using offlinePlay.offlinePlay.offlineActions.actionDecorators;
using offlinePlay.offlineEntities;

namespace offlinePlay.offlineActions
{
    public class Move : OfflineAction
    {
        private OfflineEntity destination;
        private int positionInParent;

        public Move(OfflineEntity destination, int positionInParent = 0)
        {
            this.destination = destination;
            this.positionInParent = positionInParent;
        }

        public override IEnumerable<OfflineAction> execute()
        {
            context.Target.MoveTo(destination, positionInParent);
            // The position is found by searching the new parent's children after the move rather
            // than copied from positionInParent, so the message reports the index the target
            // actually holds.
            yield return OfflineActionDecorators.Send(new EntityMoved
                {
                    EntityID = context.Target.EntityID,
                    DestinationID = destination.EntityID,
                    PositionInParent = context.Target.Parent.Children.FirstIndexOf(@as => @as == context.Target),
                });
        }
    }
}
