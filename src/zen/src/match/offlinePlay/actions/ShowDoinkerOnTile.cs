/*
 * Shows an arrow on one target entity when executed and hides it on undo. Both steps yield an
 * action over a one-element array holding that entity's ID.
 */
using System;
using System.Collections.Generic;
using offlinePlay.offlineActions;
using offlinePlay.offlineContext;
using offlinePlay.offlineEntities;
using zen.src.tutorials.clientEvents;
using solnerex.core.match;
using solnerex.core.eventTriggers;
using solnerex.core.eventTriggers.clientActions;

namespace zen.src.match.offlinePlay.actions
{
    public class ShowDoinkerOnTile : OfflineAction
    {
        ArrowID arrowId;
        EntityID targetId;

        public ShowDoinkerOnTile(EntityID id)
        {
            arrowId = new ArrowID(Guid.Empty);
            targetId = id;
        }

        public override IEnumerable<OfflineAction> execute()
        {
            // undo uses the same targetId, so the hide matches this show.
            yield return new ShowArrow(new EntityID[]{targetId});
        }

        protected override IEnumerable<OfflineAction> undo()
        {
            yield return new HideArrow(new EntityID[]{targetId});
        }
    }
}
