/*
 * Command that writes a friend match request to the session provider and finishes at once, without
 * waiting for any reply.
 */
using System.Collections;
using solnerex.core.account;
using solnerex.core.commands;
using solnerex.core.session;
using zen.src.matchMaking.messages;
using solnerex.core;

namespace zen.src.matchMaking
{
	public class RequestFriendMatch : Command
	{
	    private AccountID[] againstAccounts;
	    private int aiCount;
	    private int aiLevel;
		private bool expansion;

		public RequestFriendMatch (AccountID[] againstAccounts, int aiCount, int aiLevel, bool expansion)
		{
		    this.againstAccounts = againstAccounts;
            this.aiCount = aiCount;
            this.aiLevel = aiLevel;
		    this.expansion = expansion;
        }

		protected override IEnumerator execute ()
		{
            // The fields pass straight into RequestPBMFriendMatch, where againstAccounts becomes
            // participants and aiCount becomes ai.
            Finder.FindOrThrow<SessionProvider> ().Write (new RequestPBMFriendMatch (againstAccounts, aiCount, aiLevel, expansion));
		    yield break;
		}
	}
}
