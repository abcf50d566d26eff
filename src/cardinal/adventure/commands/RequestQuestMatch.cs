/*
 * Requests a match for a quest node by running the shared RequestMatch enumerator inline.
 */
using System.Collections;
using cardinal.src.matchMaking.commands;
using solnerex.core.commands;
using solnerex.core.draft;
using hydra.adventure.messages.outgoing;

namespace cardinal.adventure.commands
{
    public class RequestQuestMatch : Command
    {
        private readonly DraftEntryID draftEntryID;
        private readonly int nodeIndex;

        public RequestQuestMatch(DraftEntryID draftEntryID, int nodeIndex)
        {
            this.draftEntryID = draftEntryID;
            this.nodeIndex = nodeIndex;
        }

	    protected override IEnumerator execute()
	    {
		    var requestMatch = new RequestMatch(new HydraPlayDraftGame(draftEntryID, nodeIndex));
		    // Passes each yielded value up, so this command ends exactly when the request does.
		    while (requestMatch.MoveNext())
		    {
			    yield return requestMatch.Current;
		    }
	    }
    }
}
