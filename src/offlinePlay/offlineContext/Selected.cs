/*
 * Asks the source entity's owning player to pick targets, then maps the entity IDs in the reply
 * back to entities through the entity table.
 */
using offlinePlay.offlineActions;
using offlinePlay.offlineEntities;
using solnerex.core.match.selection.messages.outgoing;
using System.Collections.Generic;
using System.Linq;

namespace offlinePlay.offlineContext
{
    public class Selected : OfflineTargetPicker<OfflineEntity>
    {
        public Selected(int number)
        {

        }

        protected override IEnumerable<OfflineEntity> ParseResponse(object response)
        {
            // Only the first target response is read, and the reply must be a SelectionWithTargets
            // whose first response is an EntityListTargetResponse.
            var entityList = (response as SelectionWithTargets).selection.targetResponses.First() as EntityListTargetResponse;
            return from entityID in entityList.EntityList
                   select Entities[entityID];
        }

        protected override IEnumerable<OfflineAction> pickTargets()
        {
            return new SelectionWithTargetsRequired().SendTo(context.Source.OwningPlayer);
        }
    }
}
