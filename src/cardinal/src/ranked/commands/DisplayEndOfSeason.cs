/*
 * When the account's end-of-season data has a reward display to consume, switches to the Ranked
 * scene, starts claiming rewards, plays the rank animation, then shows the claimed rewards. The
 * claim command is started without waiting so it overlaps the animation; a spinner covers any wait
 * left after it.
 */
using System.Collections;
using cardinal.src.ui.commands;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.commands;
using solnerex.core.data.@async;
using solnerex.core.match;
using solnerex.core.session;


namespace cardinal.src.ranked.commands
{
	public class DisplayEndOfSeason : Command
	{
		protected override IEnumerator execute()
		{
			EndOfRankSeasonData season = Finder.FindOrThrow<AccountProvider>().Account.GetOne<EndOfRankSeasonData>();
			// This gate covers the whole flow, so when it returns false the command finishes
			// without doing anything.
			if(season.TryConsumeRewardDisplay())
			{
				RankProvider ranked = Finder.FindOrThrow<RankProvider>();
				CommandExecutor executor = Finder.FindOrThrow<CommandExecutor>();
				SessionProvider session = Finder.FindOrThrow<SessionProvider>();
				
				ChangeScene loadScene = new ChangeScene(SceneName.Ranked);
				yield return executor.Execute(loadScene);
				
				ClaimRankedRewards claim = new ClaimRankedRewards(session);
				executor.Execute(claim);

				RankedScene scene = Finder.FindOrThrow<RankedScene>();
				yield return scene.Animate(ranked.CalculateRank(season.LegendRank, season.RankProgression));
				
				
				if(claim.Completed == false)
				{
					ShowSpinner spinner = new ShowSpinner();
					executor.Execute(spinner);
					while(claim.Completed == false) yield return null;
					yield return spinner.CloseAndWait();
				}
				
				
				 
				// Rewards is read only once claim.Completed is true.
				var batch = new rewards.data.RewardBatch {
					Stinger = new rewards.data.GenericRewardsStinger("rewards.stinger.ranked"),
					Rewards = claim.Rewards
				};
				yield return executor.Execute(new rewards.commands.DisplayRewards(new rewards.rendering.RewardsModel(batch)));
			
	

			}
		}
	}
}
