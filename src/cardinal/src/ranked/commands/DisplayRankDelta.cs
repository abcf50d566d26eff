/*
 * Shows the rank dialog comparing a player's rank before and after a match. Rank definitions come
 * from the constructor argument when given, otherwise from the RankProvider, which is loaded
 * behind a spinner only if not yet initialized. Both ranks are computed from the delta, and the
 * dialog data gets an auto-close entry only for a positive duration.
 */
using System.Collections;
using cardinal.src.dialogs;
using cardinal.src.dialogs.dataComponents;
using cardinal.src.prefabs;
using cardinal.src.ranked.messages;
using cardinal.src.ui.commands;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.@async;
using solnerex.core.data.composition;

namespace cardinal.src.ranked.commands
{
	public class DisplayRankDelta : Command
	{
		private readonly RankDefinition rankDefinitions;
		private readonly RankDelta delta;
		private readonly float autoCloseDuration;
		private ShowDialog rankDialog;

		/// <summary>
		/// Constructor for the Command to display the RankDialog.
		/// </summary>
		/// <param name="delta">The data structure containing the ranks before and after the match.</param>
		/// <param name="rankDefinitions">Optionally takes the RankDefinitions rather than it being loaded
		/// from the RankProvider.</param>
		public DisplayRankDelta(RankDelta delta, RankDefinition rankDefinitions = null, float autoCloseDuration = 0)
		{
			this.delta = delta;
			this.rankDefinitions = rankDefinitions;
			this.autoCloseDuration = autoCloseDuration;
			rankDialog = null;
		}

		protected override IEnumerator execute()
		{
			CommandExecutor executor = Finder.FindOrThrow<CommandExecutor>();
			IRankDefinitions ranks;
			if(rankDefinitions != null)
			{
                ranks = rankDefinitions;
			}
			else
			{
				RankProvider ranked = Finder.FindOrThrow<RankProvider>();
				if(ranked.Initialized == false)
				{
					// Yielding each step of the wrapped command inline runs the load inside this
					// command's coroutine before ranks are read.
					foreach(object step in new LoadAsyncData(ranked).WithSpinner().AsCommand())
					{
						yield return step;
					}
				}
                ranks = ranked;
			}
            
			// The old rank pairs the cached legend rank with the old progression; the new rank
			// uses the new legend rank and progression.
			IRank previousRank = ranks.CalculateRank(delta.CachedLegendRank, delta.OldProgression);
			IRank newRank = ranks.CalculateRank(delta.NewLegendRank, delta.NewProgression);

			IDialog prefab = Finder.FindOrThrow<CommonDialogs>().GetDialog("RankDialog");
			DataComposition data = new DataComposition(new RankData(previousRank, newRank));
			if (autoCloseDuration > 0)
				data.Add(new AutoCloseData(autoCloseDuration));
			rankDialog = new ShowDialog(prefab, data);
			yield return rankDialog;
		}
	}
}
