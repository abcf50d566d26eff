/*
 * Yields a single TileRotation action when executed. It takes no arguments and does not override
 * undo, so undo is whatever OfflineAction provides.
 */
using System.Collections.Generic;
using solnerex.core.match;
using offlinePlay.offlineActions;
using offlinePlay.offlineContext;
using offlinePlay.offlineEntities;
using solnerex.core.eventTriggers;
using solnerex.core.eventTriggers.clientActions;
using zen.src.tutorials.clientEvents;

namespace zen.src.match.offlinePlay.actions
{
    public class RotateTile : OfflineAction
    {
        public RotateTile()
        {
        }

        public override IEnumerable<OfflineAction> execute()
        {
            var rotation = new TileRotation();
            yield return rotation;
        }
    }
}
