/*
 * Keeps the last known wins, losses and entry of each active tournament the player has progress
 * in, and rebuilds them after each session connect. UpdateTournamentState stores a new state and
 * returns the earlier one for the same entry.
 */
using solnerex.core.asynctournament;
using solnerex.core.session;
using solnerex.core.wargServer;
using solnerex.core.tournament;

using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace cardinal.src.gauntlet {
	public class GauntletViewedSceneCache : MonoBehaviour {
		private Dictionary<TournamentID, TournamentState> tournamentStates;
		private AsyncTournamentsProvider tournamentsProvider;
		private SessionProvider sessionProvider;

		private void Start() {
			sessionProvider = SessionProvider.Find();
			tournamentsProvider = AsyncTournamentsProvider.Find();
			sessionProvider.AddListener<SessionProvider.Connected>(Connected);
		}

		private void OnDestroy() {
			sessionProvider.RemoveListener<SessionProvider.Connected>(Connected);
		}

		private void Connected() {
			StartCoroutine(SetData());
		}

		private IEnumerator SetData() {
			if(tournamentStates == null) {
				tournamentStates = new Dictionary<TournamentID, TournamentState>();
			}

			tournamentStates.Clear();

			// The provider can still be uninitialized when the session connects, so this waits one
			// frame at a time until it is ready.
			while(!tournamentsProvider.Initialized) {
				yield return null;
			}

			foreach(var t in tournamentsProvider.ActiveTournaments) {
				var progress = tournamentsProvider.GetTournamentProgress(t.ID);

				if(progress != null) {
					tournamentStates.Add(t.ID, new TournamentState(progress));
				}
			}
		}

		public TournamentState UpdateTournamentState(TournamentID id, TournamentState newState) {
			TournamentState ret;

			// If no state is cached, or the cached one belongs to another entry, the new state is
			// returned. Cached 2-1 and new 3-1 on the same entry returns 2-1 and stores 3-1.
			if(!tournamentStates.TryGetValue(id, out ret) || ret.EntryID != newState.EntryID) {
				ret = newState;
			}

			tournamentStates[id] = newState;

			return ret;
		}

		public struct TournamentState {
			public int Wins;
			public int Losses;
			public int TotalGames;
			public TournamentEntryID EntryID;

			public TournamentState(AsyncTournamentProgress progress) : this(progress.Wins, progress.Losses, progress.EntryID) {}

			public TournamentState(int wins, int losses, TournamentEntryID entryID) {
				Wins = wins;
				Losses = losses;
				// Derived once at construction, so 3 wins and 1 loss give 4.
				TotalGames = wins + losses;
				EntryID = entryID;
			}
		}
	}
}
