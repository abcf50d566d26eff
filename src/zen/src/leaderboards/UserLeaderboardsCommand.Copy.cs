/*
 * Command that fetches a rank range of the "zen" leaderboard from the session and waits for either
 * rankings or a failure message; Entries and Status() then report the outcome.
 */
using System.Collections.Generic;
using solnerex.core.data.leaderboards;
using System.Collections;
using solnerex.core.session;
using solnerex.core.commands;

namespace zen.src.leaderboards
{
	public class UserLeaderboardsCommand : Command, IFailable
	{
		public LeaderBoardEntry[] Entries;
		
		private ErrorInfo status = ErrorInfo.NONE;
		
		private SessionProvider session;

		private int startRank, count;

		
		public UserLeaderboardsCommand(int start, int count) {
			this.startRank = start;
			this.count = count;
		}

		override protected IEnumerator execute() {
			session = SessionProvider.Find();
			
			session.AddListener <LeaderBoardRankings>( HandleLeaderboardRankings);
			session.AddListener <LeaderBoardQueryFailed>( HandleFailure);
			// The range end is startRank + count, so a start of 11 with count 9 sends 11 and 20.
			session.Write(new GetLeaderboardRankings("zen", startRank, startRank + count));
			// Loops one frame at a time until a rankings reply sets Entries or the failure handler
			// replaces status.
			while (Entries == null && status.Succeeded) {
				yield return null;
			}
		}
		
		private void HandleLeaderboardRankings(LeaderBoardRankings msg) {
			// Entries keep the reply's order with no sorting, and both listeners are removed so
			// later replies are ignored.
			Entries = msg.Entries ["zen"];
			session.RemoveListener <LeaderBoardRankings>( HandleLeaderboardRankings);
			session.RemoveListener <LeaderBoardQueryFailed>( HandleFailure);
		}
		
		private void HandleFailure(LeaderBoardQueryFailed msg) {
			// On failure, status is set to ErrorInfo.COUNT, which Status() then returns.
			status = ErrorInfo.COUNT;
			session.RemoveListener <LeaderBoardRankings>( HandleLeaderboardRankings);
			session.RemoveListener <LeaderBoardQueryFailed>( HandleFailure);
		}
		
		public ErrorInfo Status() {
			return status;
		}
	}
}
