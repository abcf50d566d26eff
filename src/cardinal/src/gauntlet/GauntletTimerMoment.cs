/*
 * Computes which phase a tournament is in at a given server time and when that phase ends.
 * NextExpiration is null while hidden.
 */
using solnerex.core;
using solnerex.core.asynctournament;
using solnerex.core.session;
using solnerex.core.wargServer;
using solnerex.core.tournament;

using System;

namespace cardinal.src.gauntlet {
	public struct GauntletTimerMoment {
		public GauntletState State;
		public WargTime? NextExpiration;

		/// <summary>
		/// Reads the current server time and leaderboard buffer from the session providers found at
		/// call time.
		/// </summary>
		public GauntletTimerMoment(AsyncTournamentDefinition tournament) : this(
			tournament,
			Finder.FindOrThrow<SessionProvider>().Session.ServerTimeNow(),
			Finder.FindOrThrow<ISessionOptions>().LeaderboardBuffer
		) {}

		public GauntletTimerMoment(AsyncTournamentDefinition tournament, WargTime now, TimeSpan leaderboardBuffer) {
			var hasLeaderboard = tournament.HasLeaderboard();
			var previewTime = tournament.PreviewTime;
			var startTime = tournament.StartTime;
			var entryClosingTime = tournament.EntryClosingTime;
			var resolutionTime = tournament.ResolutionTime;
			var resolvedTime = tournament.ResolutionTime;

			if(hasLeaderboard) {
				// With a leaderboard, results count as resolved only after the buffer. For
				// example, resolution at T with a ten-minute buffer gives AwaitingLeaderboards
				// from T to T plus ten minutes, which is also its NextExpiration.
				resolvedTime += leaderboardBuffer;
			}

			var disappearTime = tournament.DisappearTime;

			// Phases are tested from latest to earliest with strict comparisons, so a time exactly
			// on a boundary belongs to the earlier phase; for example, now equal to the start time
			// is Preview.
			if(now > disappearTime) {
				State = GauntletState.Hidden;
				NextExpiration = null;
			} else if(now > resolvedTime) {
				State = GauntletState.Resolved;
				NextExpiration = disappearTime;
			} else if(hasLeaderboard && now > resolutionTime) {
				State = GauntletState.AwaitingLeaderboards;
				NextExpiration = resolvedTime;
			} else if(now > entryClosingTime) {
				State = GauntletState.EntryClosed;
				NextExpiration = resolutionTime;
			} else if(now > startTime) {
				State = GauntletState.Open;
				NextExpiration = entryClosingTime;
			} else if(now > previewTime) {
				State = GauntletState.Preview;
				NextExpiration = startTime;
			} else {
				State = GauntletState.Hidden;
				NextExpiration = null;
			}
		}
	}
}
