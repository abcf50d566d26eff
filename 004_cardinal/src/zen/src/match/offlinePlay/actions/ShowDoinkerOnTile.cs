using System;
using System.Collections.Generic;
using offlinePlay.definitions;
using offlinePlay.offlineAbstraction;
using offlinePlay.offlineActions;
using offlinePlay.offlineContext;
using offlinePlay.offlineEntities;
using zen.match.offlinePlay.entities.tutorials;
using zen.src.tutorials.clientEvents;
using zen.src.zenMatch;
using solnerex.core.match;
using solnerex.core.localization.definitions;
using solnerex.core.eventTriggers;
using solnerex.core.eventTriggers.clientActions;
using solnerex.core.extensions;
using solnerex.core.extensions.collections.sets;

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
            // The arrow is addressed by its target entity, so undo hides it by passing the same
            // single-entity array and no arrow ID.
            yield return new ShowArrow(new EntityID[]{targetId});
        }

        protected override IEnumerable<OfflineAction> undo()
        {
            yield return new HideArrow(new EntityID[]{targetId});
        }
    }
}
