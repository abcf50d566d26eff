/*
 * Handles an incoming stop-being-observed message by removing its account IDs from the match's
 * observer model, then finishes without waiting any frames.
 */
using cardinal.match.spectator.data;
using cardinal.match.spectator.messages.incoming;
using solnerex.core.commands;
using solnerex.core.match.commands;

namespace cardinal.match.spectator.commands
{
    public class StopBeingObservedByCommand : Command
    {
        private readonly StopBeingObservedBy message;

        [MessageCommandConstructor]
        public StopBeingObservedByCommand(StopBeingObservedBy message)
        {
            this.message = message;
        }

        protected override System.Collections.IEnumerator execute()
        {
            // IDs that are not present are logged rather than thrown, and the model is marked
            // dirty either way.
            HydraMatchData.Find().ObserverModel.RemoveObservers(message.AccountIds);
            yield break;
        }
    }
}
