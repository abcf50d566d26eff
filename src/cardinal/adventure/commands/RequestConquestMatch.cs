/*
 * Asks the matchmaking provider for a match on a draft entry and node index, then runs the
 * conquest matchmaking display command with the state that request returned, yielding on that
 * command's execution.
 */
using System.Collections;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.draft;
using solnerex.core.matchmaking;
using hydra.adventure.messages.outgoing;

namespace cardinal.adventure.commands
{
    public class RequestConquestMatch : Command
    {
        private readonly DraftEntryID draftEntryID;
        private readonly int nodeIndex;
        
        /// <summary>
        /// The node index is passed on unchanged with the draft entry in the play request.
        /// </summary>
        public RequestConquestMatch(DraftEntryID draftEntryID, int nodeIndex)
        {
            this.draftEntryID = draftEntryID;
            this.nodeIndex = nodeIndex;
        }

        protected override IEnumerator execute()
        {
            State state = Finder.FindOrThrow<MatchmakingProvider>().RequestMatch(new HydraPlayDraftGame(draftEntryID, nodeIndex));
            yield return Finder.FindOrThrow<CommandExecutor>().Execute(new ConquestMatchmakingDisplay(state));
        }
    }
}
