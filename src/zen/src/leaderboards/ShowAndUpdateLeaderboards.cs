/*
 * Command that gathers what a leaderboard screen needs: the top entries, the user's index in them,
 * and the friend rankings. It runs the top, user-range and friend commands one after another,
 * yielding on each, and leaves results in public fields. The arrays start empty, so a failed fetch
 * leaves them empty rather than null.
 */
using UnityEngine;
using solnerex.core.commands;
using System.Collections;
using solnerex.core.session;
using solnerex.core.data.leaderboards;
using System.Collections.Generic;
using solnerex.core.util;
using solnerex.core.account;
using solnerex.core;

namespace zen.src.leaderboards
{
	public class ShowAndUpdateLeaderboards : Command {
		
		private const int numberOfUsers = 20;

		public LeaderBoardEntry[] rankings = new LeaderBoardEntry[0];
		public LeaderBoardEntry [] friendRankings = new LeaderBoardEntry[0];
		public AccountID accountID;

		public int rankingIndex = -1;
		
		public ShowAndUpdateLeaderboards() {
		}
		
		override protected IEnumerator execute() {
			accountID = solnerex.core.account.AccountProvider.Find().Account.AccountID;
			//Get Top 20
			TopLeaderboardsCommand topLeaderboards = new TopLeaderboardsCommand(numberOfUsers);
			yield return CommandUtil.Execute(topLeaderboards);
			if (topLeaderboards.Status().Succeeded) {
					rankings = topLeaderboards.Entries;
			}
			
			// The code treats -1 as meaning the user is not in the fetched list.
			rankingIndex = rankings.FirstIndexOf(x => x.AccountID == accountID);
			if (rankingIndex == -1) {
				// This fallback requests ranks 11 to 20 (start 11 plus count 9) and then sets
				// rankingIndex to 11. If that fails or returns nothing, rankingIndex becomes 1 and
				// rankings keep the top list.
				UserLeaderboardsCommand localLeaderboards = new UserLeaderboardsCommand(11, 9);
				yield return CommandUtil.Execute(localLeaderboards);
				if (localLeaderboards.Status().Succeeded && localLeaderboards.Entries.Length > 0) {
					rankingIndex = 11;
					rankings = localLeaderboards.Entries;
				} else {
					
					rankingIndex = 1;
				}

			}
			
			FriendLeaderboardsCommand friendBoards = new FriendLeaderboardsCommand(accountID);
			yield return CommandUtil.Execute(friendBoards);
			// A failed friend query leaves friendRankings empty and does not change rankings.
			if (friendBoards.Status().Succeeded) {
				friendRankings = friendBoards.Entries;
			}
		}
	}
}
