namespace cardinal.src.ranked.SeasonTimer {
	using solnerex.core;
	using solnerex.core.archetypes;
	using solnerex.core.data.@async;
	using solnerex.core.session;
	using System.Collections;

	partial class RankedSeasonTimerRenderer {
		/// <summary>
		/// Waits for the season data, then shows the season's monthly card (when it is known) and
		/// counts down to the season rollover.
		/// </summary>
		IEnumerator waitForRankData() {
			RankSeasonProvider season = Finder.FindOrThrow<RankSeasonProvider>();
			Archetypes archetypes = Finder.FindOrThrow<Archetypes>();
			SessionProvider session = Finder.FindOrThrow<SessionProvider>();
			foreach (object step in new LoadAsyncData(season, archetypes)) {
				yield return step;
			}
			if (season.MonthlyReward != null) {
				monthlyCard = archetypes.Get(season.MonthlyReward);
			}
			updateMonthlyCard();
			yield return StartCoroutine(maintainCountdownTimer(season.SeasonRollover, session));
		}
	}
}
