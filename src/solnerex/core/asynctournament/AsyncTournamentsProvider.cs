/*
 * Keeps a client-side cache of asynchronous tournaments filled from the server. Request sets a
 * flag and, once the session is initialized, sends GetAsyncTournaments. The AsyncTournaments reply
 * replaces the cached definitions and progress map and sets Initialized. Connected and
 * AsyncTournamentJoined retry the same guarded send. Lookups only read the cache, and
 * GetTournamentState adds the server clock through StateAt.
 */
using System.Collections.Generic;
using solnerex.core.asynctournament.commands;
using solnerex.core.data.@async;
using solnerex.core.session;
using solnerex.core.wargServer;
using UnityEngine;

namespace solnerex.core.asynctournament
{
    /// <summary>
    /// Holds the tournaments on offer, the account's progress in them and the selected one; it
    /// loads them only after Request, and again when a tournament is joined.
    /// </summary>
    public class AsyncTournamentsProvider : MonoBehaviour, IAsyncData
    {
        private SessionProvider sessionProvider;

        private readonly List<AsyncTournamentDefinition> activeTournaments = new List<AsyncTournamentDefinition>();
        private readonly Dictionary<TournamentID, AsyncTournamentProgress> progress = new Dictionary<TournamentID, AsyncTournamentProgress>();

        private bool requested;
        private bool loading;

        public bool Initialized { get; private set; }

        /// <summary>
        /// Hands out the live list, not a copy, so holders see each reply's contents replace the
        /// old ones.
        /// </summary>
        public IList<AsyncTournamentDefinition> ActiveTournaments { get { return activeTournaments; } }

        public TournamentID SelectedTournamentID { get; set; }

        /// <summary>
        /// Looked up on every read: null when nothing is selected or the selected ID is absent from
        /// the current list, as after a disconnect.
        /// </summary>
        public AsyncTournamentDefinition SelectedTournament { get { return GetTournamentDefinition(SelectedTournamentID); } }

        public static AsyncTournamentsProvider Find()
        {
            return Finder.FindOrThrow<AsyncTournamentsProvider>();
        }

        void Start()
        {
            Finder.FindOrThrow(out sessionProvider);

            // A disconnect drops everything; reconnecting refetches only if it was requested.
            sessionProvider.AddListener<SessionProvider.Disconnected>(clear);
            sessionProvider.AddListener<SessionProvider.Connected>(requestIfNeeded);
            sessionProvider.AddListener<AsyncTournaments>(handle);
            sessionProvider.AddListener<AsyncTournamentJoined>(refresh);
        }

        void IAsyncData.Request()
        {
            // Nothing shown ever unsets this, so later connects and joins keep refetching.
            requested = true;
            requestIfNeeded();
        }

        private void requestIfNeeded()
        {
            // The loading flag keeps a second request from going out while one is unanswered. A
            // call dropped for lack of a session is retried by the Connected listener.
            if (requested && !loading && sessionProvider != null && sessionProvider.Initialized)
            {
                loading = true;
                sessionProvider.Write(new GetAsyncTournaments());
            }
        }

        private void clear()
        {
            Initialized = false;
            // Reset so that a reply lost with the connection can't block the request sent on
            // reconnect.
            loading = false;
            activeTournaments.Clear();
            progress.Clear();
        }

        private void refresh(AsyncTournamentJoined joined)
        {
            requestIfNeeded();
        }

        private void handle(AsyncTournaments msg)
        {
            loading = false;
            activeTournaments.Clear();
            progress.Clear();
            if (msg.Tournaments != null)
                activeTournaments.AddRange(msg.Tournaments);
            // A repeated tournament ID keeps the last progress entry; a null array leaves the map
            // empty.
            if (msg.Progress != null)
                foreach (var p in msg.Progress)
                    progress[p.TournamentID] = p;
            Initialized = true;
        }

        public AsyncTournamentDefinition GetTournamentDefinition(TournamentID id)
        {
            return id == null ? null : activeTournaments.Find(t => t.ID == id);
        }

        public AsyncTournamentProgress GetTournamentProgress(TournamentID id)
        {
            AsyncTournamentProgress p;
            // The null check is needed because Dictionary throws on a null key.
            return id != null && progress.TryGetValue(id, out p) ? p : null;
        }

        public bool IsParticipating(TournamentID id)
        {
            return GetTournamentProgress(id) != null;
        }

        /// <summary>
        /// The run is over once it reached its wins or its losses.
        /// </summary>
        public bool TournamentRunIsComplete(TournamentID id)
        {
            var def = GetTournamentDefinition(id);
            var p = GetTournamentProgress(id);
            // Example: MaxWins 7 and MaxLosses 3 with 5 wins and 3 losses is complete; an unknown
            // or unentered tournament gives false.
            return def != null && p != null && (p.Wins >= def.Run.MaxWins || p.Losses >= def.Run.MaxLosses);
        }

        public bool HasClaimedLeaderboardRewards(TournamentID id)
        {
            var p = GetTournamentProgress(id);
            return p != null && p.LeaderboardRewardsClaimed;
        }

        public States GetTournamentState(TournamentID id)
        {
            var def = GetTournamentDefinition(id);
            if (def == null)
                return States.Unknown;
            // Times come from the session's server clock, not the device's.
            return StateAt(def, GetTournamentProgress(id), sessionProvider.Session.ServerTimeNow());
        }

        /// <summary>
        /// Before its preview time a tournament is hidden, after its disappear time concluded. A
        /// run still held after resolution has expired; without a run, entries close at the
        /// entry closing time.
        /// </summary>
        public static States StateAt(AsyncTournamentDefinition def, AsyncTournamentProgress p, WargTime now)
        {
            if (now < def.PreviewTime)
                return States.Hidden;
            // Checked before progress, so an entered tournament past its disappear time is
            // Concluded, not Expired.
            if (now >= def.DisappearTime)
                return States.Concluded;
            if (p == null)
                return now >= def.EntryClosingTime ? States.Closed : States.NotEntered;
            // Example: past entry closing but before resolution, a run with 2 wins gives Playing,
            // while no run gave Closed above.
            if (now >= def.ResolutionTime)
                return States.Expired;
            return p.TotalGames == 0 ? States.EnteredWithNoGamesPlayed : States.Playing;
        }
    }
}
