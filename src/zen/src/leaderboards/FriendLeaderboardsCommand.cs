/*
 * Asynchronous command that asks the session for the "zen" leaderboard ranks of the platform
 * friends plus the given user, then waits until a rankings reply or a failure message arrives.
 * Each handler unregisters both listeners, so only the first reply is taken. Callers check
 * Status() and read Entries once the command has run.
 */
using UnityEngine;
using System.Collections;
using solnerex.core.commands;
using solnerex.core.session;
using System.Collections.Generic;
using solnerex.core.data.leaderboards;
using System.Linq;
using solnerex.core.account;
using solnerex.core.platform.providers;
using solnerex.core;

namespace zen.src.leaderboards {
	class FriendLeaderboardsCommand: Command, IFailable {
		
		public LeaderBoardEntry[] Entries;
		
		private SessionProvider session;
		private AccountID userAccountID;

		private ErrorInfo status = ErrorInfo.NONE;

		public FriendLeaderboardsCommand(AccountID userAccountID) {
			this.userAccountID = userAccountID;
		}

		override protected IEnumerator execute() {
			session = SessionProvider.Find();
			// The friend list comes from the platform provider through FindOrThrow, and each
			// friend id is wrapped in an AccountID.
			List<AccountID> friendIDs = Finder.FindOrThrow<PlatformProvider>().Friends.All.Select(x => new AccountID(x.AccountID)).ToList();
			// The user is appended so the result ranks them among their friends.
			friendIDs.Add (userAccountID);

			// Listeners are added before the request is written, so the reply has a handler when
			// it comes.
			session.AddListener <LeaderBoardRankings>( HandleFriendLeaderboardRankings);
			session.AddListener <LeaderBoardQueryFailed>( HandleFailure);
			session.Write(new GetFriendRanks ("zen", friendIDs));
			// Yields one frame at a time while no entries have arrived and status still reports
			// success. The failure handler changes status, which is what this check reads.
			while (Entries == null && status.Succeeded) {
				yield return null;
			}
		}

		private void HandleFriendLeaderboardRankings(LeaderBoardRankings msg){
			// Sorts ascending by Rank, so the entry with the lowest rank number comes first.
			Entries = msg.Entries["zen"].OrderBy(x => x.Rank).ToArray();
			session.RemoveListener <LeaderBoardRankings>( HandleFriendLeaderboardRankings);
			session.RemoveListener <LeaderBoardQueryFailed>( HandleFailure);
		}
		
		private void HandleFailure(LeaderBoardQueryFailed msg){
			status = ErrorInfo.ERROR_GENERIC;
			session.RemoveListener <LeaderBoardRankings>( HandleFriendLeaderboardRankings);
			session.RemoveListener <LeaderBoardQueryFailed>( HandleFailure);
		}
		
		public ErrorInfo Status(){
			return status;
		}
	}
}
