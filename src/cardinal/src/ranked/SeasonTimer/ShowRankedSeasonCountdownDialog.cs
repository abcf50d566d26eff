/*
 * A command that decides whether to show the ranked season dialog and then shows it. It loads
 * RankSeasonProvider data first. The dialog shows only during the preview period, after at least a
 * day has passed since it last showed, and while the constellation message flag is off.
 * forceShowDialog overrides all three. Showing it stores the days left and the rollover time in
 * prefs, so the next check compares against this showing.
 */
namespace cardinal.src.ranked.SeasonTimer {
	using dialogs;
	using solnerex.core;
	using solnerex.core.commands;
	using solnerex.core.data.@async;
	using solnerex.core.data.composition;
	using solnerex.core.session;
	using solnerex.core.wargServer;
	using preferences;
	using System.Collections;
	using src.prefabs;
	using src.ui.commands;
	using UnityEngine;

	class ShowRankedSeasonCountdownDialog : Command {

		IRank rank;
		bool forceShowDialog;
		bool showTutorials;

		public ShowRankedSeasonCountdownDialog(IRank rank, bool forceShowDialog, bool showTutorials) {
			this.rank = rank;
			this.forceShowDialog = forceShowDialog;
			this.showTutorials = showTutorials;
		}

		protected override IEnumerator execute() {
			RankSeasonProvider rankData = Finder.FindOrThrow<RankSeasonProvider>();

			// Server time at session start, compared below against the season end remembered from
			// the last showing.
			WargTime lastLoginTimeStampFromServer = Finder.TryFind<SessionProvider>().Session.ServerTimeAtSessionStart;
			WargTime? prefsLastRememberedSeasonEndTime = Prefs.LastRememberedRankedSeasonEndTime.Get().Get();

			SessionProvider sessionProvider = Finder.FindOrThrow<SessionProvider>();
			foreach (object step in new LoadAsyncData(rankData)) {
				yield return step;
			}
			WargTime now = sessionProvider.Session.ServerTimeNow();
			// The preview runs strictly between PreviewPeriodStart and SeasonRollover; a null
			// start means there is no preview.
			bool isPreviewPeriod = rankData.PreviewPeriodStart != null && rankData.PreviewPeriodStart < now && rankData.SeasonRollover > now;

			// True when the days left dropped since the last showing (for example, remembered 5
			// and now 4), when no end time was remembered yet, or when this session began after
			// the remembered season end.
			bool atLeastOneDayPassed = (int)Prefs.RememberedRankedSeasonDaysLeftCount > rankData.DaysLeftInSeason ||
				prefsLastRememberedSeasonEndTime == null ||
				prefsLastRememberedSeasonEndTime != null && lastLoginTimeStampFromServer > prefsLastRememberedSeasonEndTime;
			bool shownRankDelta = !(bool)Prefs.ShowConstellationMessage;

			bool showDialog = isPreviewPeriod && atLeastOneDayPassed && shownRankDelta;
			// forceShowDialog bypasses the preview, day and message checks together.
			showDialog |= forceShowDialog;

			if (showDialog) {
				Prefs.RememberedRankedSeasonDaysLeftCount.Set(rankData.DaysLeftInSeason);
				Prefs.LastRememberedRankedSeasonEndTime.Set(rankData.SeasonRollover);

				IDialog dialogPrefab = Finder.FindOrThrow<CommonDialogs>().GetDialog((StringStruct)"RankDialog");
				RankedSeasonTimerDialogData returnData = new RankedSeasonTimerDialogData(rankData.PreviewPeriodStart, showTutorials);

				// A null rank falls back to the RankProvider's current rank.
				RankData rankDataComponent = new RankData(rank ?? Finder.FindOrThrow<RankProvider>().CurrentRank);

				Debug.Log("RankedSeasonCountdown ShowDialog Start");
				yield return new ShowDialog(dialogPrefab, new DataComposition(rankDataComponent, returnData));
				Debug.Log("RankedSeasonCountdown ShowDialog End");
			} else {
				Debug.Log("RankedSeasonCountdown ShowDialog Skipped");
			}
		}
	}
}
