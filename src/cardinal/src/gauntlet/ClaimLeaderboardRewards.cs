/*
 * Provides extension helpers for async tournament types and a command that claims a gauntlet's
 * leaderboard rewards. The command registers listeners for the reward and error messages, writes
 * the claim request and shows a spinner until either listener clears the waiting flag. It then
 * closes the spinner and removes the listeners. An error is shown on its own; otherwise any
 * rewards are displayed when the tournament has a leaderboard, and the scene changes to the main
 * menu.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using cardinal.src.ui.commands;
using solnerex.core;
using solnerex.core.asynctournament;
using solnerex.core.asynctournament.commands;
using solnerex.core.commands;
using solnerex.core.session;
using solnerex.core.tournament;
using solnerex.core.localization;
using UnityEngine;
using cardinal.src.rewards.data;
using cardinal.src.rewards.commands;
using cardinal.src.rewards.rendering;

namespace cardinal.src.gauntlet {
	public static class CardinalGauntletExtensions
	{
		public static int TotalGames(this AsyncTournamentProgress progress){
			// Three wins and two losses give five games.
			return progress.Wins + progress.Losses;
		}

		public static bool HasPrizes(this AsyncTournamentLeaderboard leaderboard)
		{
			return leaderboard.PrizeTable != null && leaderboard.PrizeTable.Length > 0;
		}

		public static bool HasPrizes(this AsyncTournamentRun run)
		{
			return run.PrizeTable != null && run.PrizeTable.Length > 0;
		}

		public static bool HasLeaderboard(this AsyncTournamentDefinition tournament)
		{
			// Needs a leaderboard with a positive WinValue and a non-empty prize table; a null
			// tournament gives false.
			return tournament != null && tournament.Leaderboard != null && tournament.Leaderboard.WinValue > 0 && HasPrizes(tournament.Leaderboard);
		}

		public static bool IsFree(this AsyncTournamentRun run)
		{
			return run.EntryFee == null || run.EntryFee.Length == 0;
		}

		public static bool RankQualifiesForPrize(this AsyncTournamentLeaderboard leaderboard, int rank)
		{
			bool ret = false;
			if (leaderboard.PrizeTable != null) {
				foreach (var prizeRange in leaderboard.PrizeTable) {
					// Both bounds are inclusive: a range from 1 to 10 qualifies rank 10 but not
					// rank 11. Null ranges are skipped, and a null table gives false.
					if (prizeRange != null && prizeRange.Start <= rank && prizeRange.End >= rank) {
						ret = true;
						break;
					}
				}
			}

			return ret;
		}
	}

	public class ClaimLeaderboardRewards : Command
	{
		readonly AsyncTournamentDefinition tournamentDef;
		SceneChangeEndorser sceneChangeEndorser;
		cardinal.src.scenes.LogoutEndorser logoutEndorser;
		/// <summary>
		/// Either listener sets this to false; execute polls it each frame.
		/// </summary>
		bool waiting = true;

		TournamentID waitingOnEntryID = null;

		RewardsModel rewardsModel = null;

		LocalizedString error;

		public ClaimLeaderboardRewards(AsyncTournamentDefinition tDef) : base() {
			tournamentDef = tDef;
			sceneChangeEndorser = Finder.FindOrThrow<SceneChangeEndorser>();
			logoutEndorser = Finder.FindOrThrow<cardinal.src.scenes.LogoutEndorser>();
			Debug.Log("Constructing Claim Gauntlet Leaderboard Rewards: tournamentDef: " + tournamentDef);
		}

		protected override IEnumerator execute() {
			Debug.Log("Executing Claiming Gauntlet Leaderboard Rewards ");
			var executor = Finder.FindOrThrow<CommandExecutor>();
			var session = Finder.FindOrThrow<SessionProvider>();

			// The listeners are added before the request is written, so the reply to that request
			// reaches them.
			session.AddListener<AsyncTournamentLeaderboardRewards>(gauntletEnded);
			session.AddListener<ClaimAsyncTournamentRewardError>(handleError);
			waitingOnEntryID = tournamentDef.ID;
			session.Write(new ClaimAsyncTournamentLeaderboardReward(waitingOnEntryID));
			ShowSpinner spinner = new ShowSpinner(0.0f);
			executor.Execute(spinner);
			while (waiting) {
				yield return null;
			}
			// The spinner is closed before the listeners are removed and before any error or
			// reward display.
			yield return spinner.CloseAndWait();
			
			session.RemoveListener<AsyncTournamentLeaderboardRewards>(gauntletEnded);
			session.RemoveListener<ClaimAsyncTournamentRewardError>(handleError);

			// An error stops the command here, so neither rewards nor the scene change follow.
			if (error != null) {
				yield return new ShowError(new LocalizedString("gauntlet.rewards.header"), error);
				yield break;
			}

			//Play rewards
			if (rewardsModel != null && tournamentDef.HasLeaderboard()) {
				yield return new DisplayRewards(rewardsModel);
			}

			yield return executor.Execute(new ChangeScene(SceneName.MainMenu));
		}

		void handleError(ClaimAsyncTournamentRewardError error) {
			waiting = false;
			this.error = error.Error;
		}

		/// <summary>
		/// Any rewards message ends the wait, but only one whose tournament ID matches the request
		/// builds the rewards model.
		/// </summary>
		void gauntletEnded(AsyncTournamentLeaderboardRewards msg) {
			waiting = false;
			if (waitingOnEntryID != null && msg.TournamentID == waitingOnEntryID) {
				waitingOnEntryID = null;
				List<RewardComponent> rewards = new List<RewardComponent>(msg.Rewards.Select(RewardComponent.Create));
				// An empty reward list leaves rewardsModel null, so nothing is displayed.
				if (rewards.Count > 0) {
					var batch = new RewardBatch {
						Stinger = new GenericRewardsStinger(new LocalizedString("gauntlet.rewards.header")),
						Rewards = rewards.AsReadOnly(),
					};
					rewardsModel = new RewardsModel(batch, false);
				}
			}

			var notif = solnerex.core.Finder.FindOrThrow<solnerex.core.notifications.Notifications>();
			// The message is acknowledged whatever its tournament ID.
			notif.Acknowledge(msg);
		}

	}
}
