/*
 * Requests a matchmaking game for the given node index of a draft and shows the conquest
 * matchmaking display for that request.
 */
using System.Collections;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.session;
using hydra.adventure.messages.outgoing;
using solnerex.core.draft;
using solnerex.core.matchmaking;

namespace cardinal.adventure.commands
{
    public class RequestPvPArena : Command
    {
        private readonly DraftEntryID draftEntryID;
        private readonly int nodeIndex;

        public RequestPvPArena(DraftEntryID draftEntryID, int nodeIndex)
        {
            this.draftEntryID = draftEntryID;
            this.nodeIndex = nodeIndex;
        }

        protected override IEnumerator execute()
        {

            var request = Finder.FindOrThrow<MatchmakingProvider>().RequestMatch(new HydraPlayDraftGame(draftEntryID, nodeIndex));
            // The command lasts as long as the display command it yields on.
            var dialog = Finder.FindOrThrow<CommandExecutor>().Execute(new ConquestMatchmakingDisplay(request));
            yield return dialog;
        }
    }
}
