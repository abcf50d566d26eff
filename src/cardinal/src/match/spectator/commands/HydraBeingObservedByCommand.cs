/*
 * Applies an incoming being-observed-by message: on execution it waits, one frame at a time, until
 * HydraMatchData can be found, then adds the message's observers to its observer model.
 */
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.match.commands;
using cardinal.src.match.spectator.messages.incoming;

namespace cardinal.src.match.spectator.commands
{
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
    public class HydraBeingObservedByCommand : Command
    {
        private readonly HydraBeingObservedBy message;

        [MessageCommandConstructor]
        public HydraBeingObservedByCommand(HydraBeingObservedBy message)
        {
            this.message = message;
        }

        protected override IEnumerator execute()
        {
            HydraMatchData matchData;

            // The command does not finish until match data exists, so anything queued after it
            // waits too.
            while (!Finder.TryFind(out matchData))
            {
                yield return null;
            }

            matchData.ObserverModel.AddObservers(message.Observers);
        }
    }
}
