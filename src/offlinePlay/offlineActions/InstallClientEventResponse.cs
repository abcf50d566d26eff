/*
 * Has the client run a set of client actions whenever a given client event occurs. It does this by
 * sending a RunClientAction that installs a ClientEventResponse under a handle. Undo sends an
 * uninstall for that same handle. Each instance creates its own handle, so its install and its
 * uninstall refer to the same response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using solnerex.core.eventTriggers.clientActions;
using solnerex.core.eventTriggers.clientEvents;
using solnerex.core.eventTriggers.messages.incoming;
using solnerex.core.eventTriggers;
using solnerex.core.match;
using solnerex.core.match.selection;
using solnerex.core.match.messages;
using offlinePlay.offlineActions;
using offlinePlay.offlineContext;
using solnerex.core.util;

namespace offlinePlay.offlineActions
{
    public class InstallClientEventResponse : OfflineAction
    {
        private readonly ClientAction[] clientActions;
        private readonly ClientEvent evt;
        private readonly ClientEventResponseID handle;
        private readonly bool once;

        public InstallClientEventResponse(ClientEvent evt, bool once, params ClientAction[] clientActions)
        {
            this.clientActions = clientActions;
            this.evt = evt;
            // The handle is created once, in the constructor, so executing the same instance again
            // reuses it.
            handle = new ClientEventResponseID(Guid.NewGuid());
            this.once = once;
        }

        public override IEnumerable<OfflineAction> execute()
        {
            var realActions = clientActions;
            if (once)
            {
                // For a one-shot response, an uninstall of this response's own handle is appended
                // after its actions. Concat builds a new array, so clientActions is left unchanged
                // and repeated executions don't append twice.
                realActions = realActions.Concat(new UninstallEventResponse(handle).Only()).ToArray();
            }

            yield return OfflineActionDecorators.Send(new RunClientAction()
                { ClientAction = new InstallEventResponse(
                        new ClientEventResponse
                        {
                            Handle = handle,
                            Action = realActions,
                            Event = evt
                        }) });
        }

        /// <summary>
        /// The context argument is not used here; the stored handle alone identifies what to
        /// remove.
        /// </summary>
        protected override IEnumerable<OfflineAction> undo(OfflineContext context)
        {
            yield return OfflineActionDecorators.Send(new RunClientAction() { ClientAction = new UninstallEventResponse(handle) });
        }
    }
}
