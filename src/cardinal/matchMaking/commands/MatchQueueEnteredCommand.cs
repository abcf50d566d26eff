/*
 * Command that passes a MatchQueueEntered message to PlayQueue.EnterQueue and finishes in the same
 * step; FromMessage is a factory that wraps the message.
 */
using cardinal.matchMaking;
using solnerex.core.commands;
using solnerex.core.data.providers;
using solnerex.core.matchmaking.messages.incoming;

namespace cardinal.matchMaking.commands {
    public class MatchQueueEnteredCommand : Command {
        private MatchQueueEntered message;

        public MatchQueueEnteredCommand( MatchQueueEntered message ) => this.message = message;

        protected override System.Collections.IEnumerator execute() {
            DataProvider.Get<PlayQueue>().EnterQueue( message );
            // yield break keeps execute an iterator without waiting a frame.
            yield break;
        }

        public static MatchQueueEnteredCommand FromMessage( MatchQueueEntered message ) => new MatchQueueEnteredCommand( message );
    }
}
