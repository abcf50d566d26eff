/*
 * Fills a leaderboard dialog with a global list and a list of the player's friends plus the
 * player's own account. Both fetches run in parallel behind a blocking spinner, and both lists are
 * cleared afterwards. If either fetch failed, an error dialog takes over; otherwise one entry is
 * built per score and the base Show runs last.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.platform.providers;
using zen.src.leaderboards;
using zen.src.menus;

namespace zen.src.match.monobehaviours.renderers.dialogs {
	public class RenegadeLeaderboardDialogRenderer : DialogRenderer {
		[SerializeField] LeaderboardEntry prefab;
		[SerializeField] GameObject friendsList;
		[SerializeField] GameObject rankingsList;

		public override IEnumerator Show() {
			var friendAccounts = Finder.FindOrThrow<PlatformProvider>().Friends.All.Select(a => new solnerex.core.account.AccountID(a.AccountID)).ToList();
			friendAccounts.Add(new solnerex.core.account.AccountID(PlatformProvider.Token.AccountID));
			var fetchGlobalScores = new FetchScoreboard(true, 0, 20, null, null);
			// Differs from the global fetch only in its final argument, the account list.
			var fetchScores = new FetchScoreboard(true, 0, 20, null, friendAccounts.ToArray());

			yield return new ExecuteParallel(fetchGlobalScores, fetchScores).WithSpinner(ZenSpinner.Type.Blocking);

			GameObjectUtil.DestroyAllChildren(friendsList.transform);
			GameObjectUtil.DestroyAllChildren(rankingsList.transform);

			if (fetchGlobalScores.Status().Failed || fetchScores.Status().Failed) {
				Goto<ErrorDialog>(false).WithMessage("Couldn't retrieve Renegade Scoreboard at this time.").ThenContinueTo<GameSelectMenu>(null);
				yield break;
			}

			// A score equal to the previous one reuses the rank of the first entry in that run, so
			// scores 50, 50, 40 ranked 1, 2, 3 display as 1, 1, 3.
			int prevScore = 0;
			int seenRank = 0;
			foreach (ScoreboardEntry a in fetchGlobalScores.Scoreboard.scores) {
				LeaderboardEntry entry = GameObjectUtil.Instantiate(prefab, rankingsList.transform);
				if (prevScore == a.score) {
					entry.SetUpLeaderBoardEntry(seenRank, a.screenname, a.score, false);
					continue;
				} 

				entry.SetUpLeaderBoardEntry(a.rank, a.screenname, a.score, false);
				prevScore = a.score;
				seenRank = a.rank;
			}

			// The friends list shows the fetched ranks as given, with no tie handling.
			foreach (ScoreboardEntry a in fetchScores.Scoreboard.scores) {
				LeaderboardEntry entry = GameObjectUtil.Instantiate(prefab, friendsList.transform);
				entry.SetUpLeaderBoardEntry(a.rank, a.screenname, a.score, false);
			}

			yield return CommandUtil.Execute(base.Show());
		}
	}
}
