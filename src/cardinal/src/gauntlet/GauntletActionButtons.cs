/*
 * Shows at most one of three animated buttons (play, cancel, claim) for the selected tournament by
 * setting each animator's "Show" flag. Dependencies and the tournament are fetched once in Start,
 * and nothing changes until Show is called. After that, every frame recomputes the target from the
 * tournament's timer state, the player's progress, the matchmaking status and a cached
 * leaderboard-reward request. The reward request is fetched lazily and reissued once the server
 * said "later" and that time has passed.
 */
using solnerex.core;
using solnerex.core.asynctournament;
using solnerex.core.commands;
using solnerex.core.localization;
using solnerex.core.matchmaking;
using solnerex.core.session;
using solnerex.core.tournament;
using solnerex.core.wargServer;


using UnityEngine;

namespace cardinal.src.gauntlet {
	public class GauntletActionButtons : MonoBehaviour {
		[SerializeField]
		private Animator play;

		[SerializeField]
		private Animator cancel;

		[SerializeField]
		private Animator claim;

		private bool show = false;

		private SessionProvider session;
		private ISessionOptions sessionOptions;
		private AsyncTournamentsProvider tournaments;
		private AsyncTournamentDefinition tournament;
		private MatchmakingProvider matchmaking;
		private LeaderboardRewardStateProvider leaderboardRewards;
		private LeaderboardRewardStateProvider.Request leaderboardRewardState;

		/// <summary>
		/// With a null target every button's flag is set false, so all buttons start hidden.
		/// </summary>
		private void Awake() {
			updateButton(play, null);
			updateButton(cancel, null);
			updateButton(claim, null);
		}

		private void Start() {
			Finder.FindOrThrow(out session);
			Finder.FindOrThrow(out sessionOptions);
			Finder.FindOrThrow(out tournaments);
			Finder.FindOrThrow(out matchmaking);
			Finder.FindOrThrow(out leaderboardRewards);

			// The selection is read once, so this component does not pick up a later change of
			// selected tournament.
			tournament = tournaments.SelectedTournament;
		}

		public void Show() {
			show = true;
		}

		private void Update() {
			if(show && tournament != null && session.Initialized) {
				Animator targetButton = getTargetButton();

				updateButton(play, targetButton);
				updateButton(cancel, targetButton);
				updateButton(claim, targetButton);
			}
		}

		private void updateButton(Animator button, Animator targetButton) {
			if(button != null) {
				button.SetBool("Show", button == targetButton);
			}
		}

		private Animator getTargetButton() {
			var moment = new GauntletTimerMoment(tournament, session.Session.ServerTimeNow(), sessionOptions.LeaderboardBuffer);

			// While Open or EntryClosed, a player with progress and an unfinished run sees play
			// when there is no matchmaking, cancel while queued or requesting, and nothing
			// otherwise.
			switch(moment.State) {
				case GauntletState.Hidden:
					return null;

				case GauntletState.Open:
				case GauntletState.EntryClosed:
					var played = tournaments.GetTournamentProgress(tournament.ID) != null;
					var runIsComplete = tournaments.TournamentRunIsComplete(tournament.ID);

					if(played && !runIsComplete) {
						var currentMatchmaking = matchmaking.Current;

						if(currentMatchmaking == null) {
							return play;
						} else if(currentMatchmaking.Status == Statuses.QUEUED || currentMatchmaking.Status == Statuses.Requesting) {
							return cancel;
						}
					}

					return null;

				// Every other state, Preview and Resolved included, first offers claim for a
				// played run with prizes. AwaitingLeaderboards then shows nothing, and the
				// remaining states check leaderboard rewards.
				default:
					played = tournaments.GetTournamentProgress(tournament.ID) != null;

					if(played && tournament.Run.HasPrizes()) {
						return claim;
					}

					switch(moment.State) {
						case GauntletState.AwaitingLeaderboards:
							return null;

						default:
							if(tournament.HasLeaderboard() && !tournaments.HasClaimedLeaderboardRewards(tournament.ID)) {
								if(leaderboardRewardState != null && leaderboardRewardState.State == LeaderboardRewardStateProvider.RequestStates.Ready && leaderboardRewardState.Result.Status == LeaderboardRewardStateProvider.Statuses.Yes && leaderboardRewardState.Result.Rank.HasValue && tournament.Leaderboard.RankQualifiesForPrize(leaderboardRewardState.Result.Rank.Value)) {
									return claim;
								} else {
									// While the reward answer is missing or not yes, no button is
									// shown; this branch only requests the state, or requests it
									// again.
									var button = null as Animator;

									if(leaderboardRewardState == null) {
										leaderboardRewardState = leaderboardRewards.GetStateRequest(tournament.ID);
									} else if(leaderboardRewardState.State == LeaderboardRewardStateProvider.RequestStates.Ready && leaderboardRewardState.Result.Status == LeaderboardRewardStateProvider.Statuses.Later && leaderboardRewardState.Result.RetryAfter.HasValue && session.Session.ServerTimeNow() > leaderboardRewardState.Result.RetryAfter.Value) {
										leaderboardRewardState = leaderboardRewards.GetStateRequest(tournament.ID);
									}

									return button;
								}
							} else {
								return null;
							}
					}
			}
		}
	}
}
