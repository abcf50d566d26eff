/*
 * Claims the rewards of a finished gauntlet run from the server and shows them before returning to
 * the main menu. execute registers message listeners, sends the claim for the run's entry ID, and
 * shows a spinner until gauntletEnded or handleError clears the waiting flag. gauntletEnded builds
 * the reward model from the server message. execute then either shows an error, or shows the
 * rewards when the prize table grants something for the win count, and changes scene.
 */
using solnerex.core.achievements;
using solnerex.core.commands;
using cardinal.src.rewards.commands;
using cardinal.src.rewards.rendering;
using System.Collections.Generic;
using System.Collections;
using System;
using solnerex.core;
using solnerex.core.localization;
using solnerex.core.session;
using solnerex.core.progression;
using solnerex.core.tournament;
using hydra.attributes;
using solnerex.core.products;
using cardinal.src.ui.commands;
using UnityEngine;
using cardinal.src.scenes;
using cardinal.src.rewards.data;
using solnerex.core.data.composition;
using solnerex.core.asynctournament;
using solnerex.core.asynctournament.commands;

namespace cardinal.src.gauntlet
{
	public class ClaimGauntletRewards : Command
	{
		
		private readonly AsyncTournamentDefinition tournamentDef;
		private readonly AsyncTournamentProgress progress;
		private SceneChangeEndorser sceneChangeEndorser;
		private LogoutEndorser logoutEndorser;

		private bool waiting = true;
		private bool resigned = false;

		private TournamentEntryID waitingOnEntryID = null;

		private RewardsModel rewardsModel = null;

		private LocalizedString error = null;

		public ClaimGauntletRewards(AsyncTournamentDefinition tDef, AsyncTournamentProgress p, bool resigned = false)
		{
			this.tournamentDef = tDef;
			this.progress = p;
			this.resigned = resigned;
			sceneChangeEndorser = Finder.FindOrThrow<SceneChangeEndorser>();
			logoutEndorser = Finder.FindOrThrow<LogoutEndorser>();
			Debug.Log("Constructing Claim Gauntlet Rewards: Resigned " + resigned + " tournamentDef: " + tournamentDef + " progress: " + progress);
		}

		/// <summary>
		/// Takes the tournament and its progress from the provider's current selection, so a
		/// tournament must be selected when this command is built.
		/// </summary>
		public ClaimGauntletRewards(bool resigned)
		{
			AsyncTournamentsProvider provider = AsyncTournamentsProvider.Find();
			tournamentDef = provider.SelectedTournament;
			progress = provider.GetTournamentProgress(tournamentDef.ID);
			this.resigned = resigned;

			sceneChangeEndorser = Finder.FindOrThrow<SceneChangeEndorser>();
			logoutEndorser = Finder.FindOrThrow<LogoutEndorser>();

			Debug.Log("Constructing Claim Gauntlet Rewards: Resigned " + resigned + " tournamentDef: " + tournamentDef + " progress: " + progress);
		}

		protected override IEnumerator execute()
		{
			Debug.Log("Executing Claiming Gauntlet Rewards ");
			var executor = Finder.FindOrThrow<CommandExecutor>();
			var session = Finder.FindOrThrow<solnerex.core.session.SessionProvider>();
			// Listeners are attached before the claim is written, so a fast reply is not missed.
			session.AddListener<AsyncTournamentRewards>(gauntletEnded);
			session.AddListener<ClaimAsyncTournamentRewardError>(handleError);
			waitingOnEntryID = progress.EntryID;
			session.Write(new ClaimAsyncTournamentReward(waitingOnEntryID));

			var spinner = new ShowSpinner();
			executor.Execute(spinner);
			// Polls once per frame; waiting is cleared only by the two listener callbacks.
			while (waiting) { yield return null; }
			yield return spinner.CloseAndWait();

			session.RemoveListener<AsyncTournamentRewards>(gauntletEnded);
			session.RemoveListener<ClaimAsyncTournamentRewardError>(handleError);

			if (error != null)
			{
				yield return new ShowError(new LocalizedString("gauntlet.rewards.header"), error);
			}
			else
			{
				if (rewardsModel != null && tournamentDef.Run.HasPrizes() && shouldGetRewards(tournamentDef, progress))
				{
					yield return new DisplayRewards(rewardsModel);
				}
				yield return executor.Execute(new ChangeScene(SceneName.MainMenu));
			}
		}

		/// <summary>
		/// Maps the run result to a name suffix. Resigning gives Resign, and a run with wins and no
		/// losses gives 4. Otherwise 5 or more wins give 3, 2 to 4 wins give 2, and fewer give 1,
		/// so 6 wins and 1 loss yield Arena_End_3.
		/// </summary>
		private string getVOFromWins()
		{
			string result = "1";
			if (resigned)
			{
				result = "Resign";
			}
			else if (progress.Losses == 0 && progress.Wins > 0)
			{
				result = "4";
			}
			else if (progress.Wins >= 5)
			{
				result = "3";
			}
			else if (progress.Wins >= 2)
			{
				result = "2";
			}
			else
			{
				result = "1";
			}

			return String.Format("{0}Arena_End_{1}", string.Empty, result);
			
		}

		/// <summary>
		/// True when any prize bracket contains the win count, with bounds inclusive, and has
		/// rewards; for example, 3 wins matches a bracket with Start 3 and End 5.
		/// </summary>
		private bool shouldGetRewards(AsyncTournamentDefinition tDef, AsyncTournamentProgress progress)
		{
			bool result = false;
			if (tDef.Run.HasPrizes())
			{
				foreach (var prize in tDef.Run.PrizeTable)
				{
					if (progress.Wins >= prize.Start
						&& progress.Wins <= prize.End
						&& !prize.Rewards.IsEmpty())
					{
						result = true;
						break;
					}
				}
			}
			return result;
		}

		private void handleError(ClaimAsyncTournamentRewardError error)
		{
			// Any claim error ends the wait, without checking which entry it concerns.
			waiting = false;
			this.error = error.Error;
		}

		private void gauntletEnded(AsyncTournamentRewards msg)
		{
			// Only the reply for the pending entry ends the wait; clearing waitingOnEntryID stops
			// a later duplicate from being processed again.
			if (waitingOnEntryID != null && msg.EntryID == waitingOnEntryID)
			{
				waiting = false;
				waitingOnEntryID = null;
				var rewardList = new List<RewardComponent>();
				foreach (RewardDefinition reward in msg.Rewards)
				{
					// Pack rewards go into the Book container, and all other rewards go into the
					// Bag.
					var isPack = reward is hydra.products.PackReward;

					if (isPack)
					{
						RewardComponent component = RewardComponent.Create(reward, RewardContainers.Book);
						rewardList.Add(component);
					}
					else
					{
						RewardComponent component = RewardComponent.Create(reward, RewardContainers.Bag);
						rewardList.Add(component);
					}

				}

				var batch = new RewardBatch()
				{
					Stinger = new GenericRewardsStinger("gauntlet.rewards.header", null),
					Rewards = rewardList.AsReadOnly()
				};

				// rewardsModel stays null for an empty reward list, which execute treats as
				// nothing to display.
				if (rewardList.Count > 0)
				{
					rewardsModel = new RewardsModel(batch);
				}
			}

			// Every reward message is acknowledged, whether or not it matched the pending entry.
			var notifications = Finder.FindOrThrow<solnerex.core.notifications.Notifications>();
			notifications.Acknowledge(msg);
		}
	}
}
