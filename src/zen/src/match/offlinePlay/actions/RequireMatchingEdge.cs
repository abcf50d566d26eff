/*
 * Installs a client event response that runs the given client actions when a tile is placed
 * without a matching edge. undo removes that response using the ID saved during execute.
 */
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
    public class RequireMatchingEdge : OfflineAction
    {
        readonly ClientAction[] actions;
        ClientEventResponseID handle;
        Coordinates[] directions = new Coordinates[] {new Coordinates(0, 1), new Coordinates(0, -1), new Coordinates(1, 0), new Coordinates(-1, 0)};

        /// <summary>
        /// Because of params, callers may pass any number of actions, including none; the array is
        /// stored as given.
        /// </summary>
        public RequireMatchingEdge(params ClientAction[] action) { actions = action; }

        public override IEnumerable<OfflineAction> execute()
        {
            var trigger = new TilePlacedToNoMatch();
            var response = new ClientEventResponse(trigger, actions);
            // Saved so that undo uninstalls exactly the response installed here.
            handle = response.ID;
            var install = new InstallEventResponse(response);
            yield return install;
        }

        protected override IEnumerable<OfflineAction> undo()
        {
            yield return new UninstallEventResponse(handle);
        }
    }
}
