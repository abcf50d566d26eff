/*
 * Tracks challenge progress on the client from fired events and keeps it in PlayerPrefs under keys
 * prefixed by the last recorded account. Firing an event hands it to FireEvent, which scores it
 * into each active challenge's unsaved turn progress and passes it to the current match's complex
 * events, which may fire further events. A SaveProgressEvent commits turn progress and writes
 * PlayerPrefs; a RevertProgressEvent discards it. Progress since the last sync goes to the server
 * as positive deltas, and a success response marks everything synced.
 */
using solnerex.core;
using solnerex.core.match;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using solnerex.core.account;
using solnerex.core.session;

namespace offlineChallenges
{
    /// <summary>
    /// Arguably better than Challenges.
    /// 
    /// This script acccept 'event' calls for things that happen in a user's
    /// interaction with the game. From this it can track progress towards
    /// challenges that the user must meet. Progress is kept on the client and
    /// synced with the server. All it takes to set up is to add this with a
    /// subclass, set up ChallengeDefinitions, and using events to track
    /// progress.
    /// </summary>
    public abstract class OfflineChallenges : MonoBehaviour
    {
        /// <summary>
        /// True if events should currently progress challenges.
        /// </summary>
        protected abstract bool ChallengesActive { get; }

        /// <summary>
        /// Invoked when a challenge has been completed.
        /// </summary>
        public abstract UnityEvent ChallengeCompleted { get; }

        /// <summary>
        /// Invoked when a challenge has been completed.
        /// </summary>
        protected UnityEvent challengeCompleted = new UnityEvent();

        /// <summary>
        /// Chooses which match's complex events FireEvent feeds; only SwitchToMatch sets it.
        /// </summary>
        private GameID currentMatch;
        private SessionProvider sessionProvider;

        /// <summary>
        /// Complex events per match, keyed by EventID inside each match; every match seen is kept
        /// and saved together.
        /// </summary>
        private Dictionary<GameID, Dictionary<int, ComplexEvent>> complexEvents = 
            new Dictionary<GameID, Dictionary<int, ComplexEvent>>();

        /// <summary>
        /// A 'complex event' is an object that keeps track of events, and fires
        /// an event when met. These are kept per match, and should only be used to
        /// process things that happen within a single match. This could be used
        /// for challenges like 'get 10 buddies in one match' as opposed to 
        /// challenges that can span multiple matches. This method should return
        /// the initial value of each event.
        /// </summary>
        protected abstract IEnumerable<ComplexEvent> InitialComplexEvents();
        
        /// <summary>
        /// List order matters: SwitchAccount merges old progress by position and
        /// CheatChallengeProgress selects by position. After SwitchAccount regenerates this list,
        /// ChallengesByID can hold different objects, which is why loading copies values across by
        /// ID.
        /// </summary>
        protected List<ChallengeDefinition> Challenges = new List<ChallengeDefinition>();
        protected Dictionary<int, ChallengeDefinition> ChallengesByID = new Dictionary<int, ChallengeDefinition>();

        private Dictionary<int, int> challengeDeltas = new Dictionary<int, int>();

        /// <summary>
        /// Should return a newly generated sequence of challenge definitions.
        /// This is called every time an account change is detected to allow
        /// for a migration.
        /// </summary>
        protected abstract IEnumerable<ChallengeDefinition> Queue();

        /// <summary>
        /// Subclass should return the index of the level that prevents
        /// progression on new challenges when the player is not on the correct
        /// level.
        /// </summary>
        protected abstract int GetLevel();

        /// <summary>
        /// Compared with GetLevel when syncing, so a level change alone triggers a send.
        /// </summary>
        protected abstract int GetServerLevel();

        protected OfflineChallenges() { }

        /// <summary>
        /// Challenges are scored before Save or Revert runs, so a save or revert event's own score
        /// is committed or discarded with the rest of the turn.
        /// </summary>
        private void FireEvent(Event evt)
        {
            if (ChallengesActive)
            {
                foreach (ChallengeDefinition challenge in ActiveChallenges)
                {
                    challenge.Process(evt);
                    // Completed reads saved Progress only, so this fires on every processed event
                    // while a challenge stays complete, and not for unsaved turn progress.
                    if (challenge.Completed)
                        challengeCompleted.Invoke();

                    if (evt is events.SaveProgressEvent)
                        challenge.Save();
                    if (evt is events.RevertProgressEvent)
                        challenge.Revert();
                }
                // A complex event that fires calls Fire, which re-enters this method, so its score
                // reaches the challenges like any other event. The indexer throws if currentMatch
                // has no entry yet, so MatchStarted or loading saved events must create one first.
                foreach (ComplexEvent complexEvent in complexEvents[currentMatch].Values)
                    complexEvent.Process(evt);
                if (evt is events.SaveProgressEvent)
                    SaveProgress();
            }
        }

        public abstract class Event
        {
            protected Event() { }

            /// <summary>
            /// Dispatches to the OfflineChallenges component located through Finder; nothing is
            /// processed there while ChallengesActive is false.
            /// </summary>
            public void Fire()
            {
                solnerex.core.Finder.FindOrThrow<OfflineChallenges>()
                    .FireEvent(this);
            }
        }

        [System.Serializable]
        public abstract class ComplexEvent : Event
        {
            public abstract void Process(Event evt);

            public ComplexEvent(int eventID)
            {
                EventID = eventID;
            }

            public int EventID { get; private set; }
        }

        public abstract IEnumerable<ChallengeDefinition> ActiveChallenges { get; }

        public int CompletedChallenges
        {
            get
            {
                // Counts by the last checked snapshot, so a completion only counts once
                // MarkAllProgressAsChecked has recorded it.
                return Challenges.Count(c => c.LastCheckedProgressCompleted);
            }
        }

        private void Awake()
        {
            sessionProvider = Finder.FindOrThrow<SessionProvider>();

            // Here the list and the dictionary share the same objects; ToDictionary throws on a
            // duplicate ChallengeID.
            Challenges = Queue().ToList();
            ChallengesByID = Challenges.ToDictionary(c => c.ChallengeID);

            LoadProgress();
        }

        private void OnEnable()
        {
            sessionProvider.AddListener<NetworkCommands.SyncChallengesSuccess>(SyncSucceeded);
        }

        private void OnDisable()
        {
            sessionProvider.RemoveListener<NetworkCommands.SyncChallengesSuccess>(SyncSucceeded);
        }

        public void MatchStarted(GameID gameID)
        {
            SwitchToMatch(gameID);

            // State restored from PlayerPrefs by SwitchToMatch is kept; initial events are created
            // only for a match that has none.
            if (!complexEvents.ContainsKey(currentMatch))
                complexEvents[currentMatch] = InitialComplexEvents().ToDictionary(c => c.EventID);

            // Discards turn progress left unsaved before this match, and when challenges are
            // active passes the revert through the match's complex events too.
            new events.RevertProgressEvent().Fire();
        }

        public void SwitchToMatch(GameID gameID)
        {
            this.currentMatch = gameID;
            LoadProgress();
        }

        public void SwitchAccount(AccountID account)
        {
            // Writes current progress under the old account's key before the prefix changes.
            SaveProgress();

            List<ChallengeDefinition> oldChallenges = null;
            // With no account recorded yet, current progress is anonymous: it is set aside for
            // merging, the list is regenerated, and the unprefixed progress key SaveProgress just
            // wrote is cleared so it cannot be merged again later.
            if (PlayerPrefs.GetString("LastAccount", string.Empty) == string.Empty)
            {
                oldChallenges = Challenges;
                Challenges = Queue().ToList();
                PlayerPrefs.SetString(".ChallengeProgressV2", string.Empty);
            }

            PlayerPrefs.SetString("LastAccount", account.ToString());

            LoadProgress();

            if (oldChallenges != null)
            {
                // Adds by position, not by ID, up to the shorter list; e.g. anonymous 3 plus the
                // account's stored 4 at index 0 gives 7.
                for (int i = 0; i < Challenges.Count && i < oldChallenges.Count; i++)
                    Challenges[i].LoadProgress(Challenges[i].Progress + oldChallenges[i].Progress);
                SaveProgress();
            }
        }

        public void LoadComplexEvents()
        {
            string saved = PlayerPrefs.GetString(
                PlayerPrefs.GetString("LastAccount", string.Empty) + ".ChallengeEventsV1", 
                string.Empty
            );
            if (saved != string.Empty)
            {
                // Layout is gameID$>$events per match joined by $|$, with each event as id$:$json
                // joined by $,$, matching what SaveProgress writes.
                string[] games = saved.Split(new string[] { "$|$" }, StringSplitOptions.None);
                foreach (string game in games)
                {
                    string[] gameSplit = game.Split(new string[] { "$>$" }, StringSplitOptions.None);
                    GameID gameID = new GameID(gameSplit[0]);

                    // Matches not seen this session get their initial events first, so the saved
                    // JSON has an instance to overwrite.
                    if (!complexEvents.ContainsKey(gameID))
                        complexEvents[gameID] = InitialComplexEvents()
                            .ToDictionary(c => c.EventID);

                    string[] events = gameSplit[1].Split(new string[] { "$,$" }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string evt in events)
                    {
                        string[] evtInfo = evt.Split(new string[] { "$:$" }, StringSplitOptions.None);
                        int eventID = int.Parse(evtInfo[0]);
                        // Saved IDs no longer produced by InitialComplexEvents are ignored;
                        // FromJsonOverwrite changes only the serialized fields of the existing
                        // instance.
                        if (complexEvents[gameID].ContainsKey(eventID))
                            JsonUtility.FromJsonOverwrite(evtInfo[1], complexEvents[gameID][eventID]);
                    }
                }
            }
        }

        public void LoadChallenges()
        {
            // Everything is zeroed first so a challenge missing from the saved string ends at 0
            // instead of keeping earlier values.
            foreach (ChallengeDefinition challenge in Challenges)
                challenge.Load(0, 0, 0);
            foreach (ChallengeDefinition challenge in ChallengesByID.Values)
                challenge.Load(0, 0, 0);

            
            string saved = PlayerPrefs.GetString(
                    PlayerPrefs.GetString("LastAccount", string.Empty) + ".ChallengeProgressV2",
                    string.Empty
                );
            if (saved != string.Empty)
            {
                // Format: id:progress,checked,synced with entries joined by |. A stored ID absent
                // from ChallengesByID is skipped.
                string[] towerChallenges = saved.Split('|');
                foreach (string challenge in towerChallenges)
                {
                    // Splitting on both separators yields id, progress, checked and synced;
                    // int.Parse throws on a malformed entry.
                    string[] split = challenge.Split(':', ',');
                    ChallengeDefinition stored;
                    if (ChallengesByID.TryGetValue(int.Parse(split[0]), out stored))
                        stored.Load(int.Parse(split[1]), int.Parse(split[2]), int.Parse(split[3]));
                }
            }

            // Copies the by-ID values into the list's objects, which matters when they are
            // separate instances; every listed ID must be a key in ChallengesByID.
            foreach (ChallengeDefinition challenge in Challenges)
                challenge.Load(
                        ChallengesByID[challenge.ChallengeID].Progress,
                        ChallengesByID[challenge.ChallengeID].LastCheckedProgress,
                        ChallengesByID[challenge.ChallengeID].LastSyncedProgress);
        }

        public void LoadProgress()
        {
            LoadComplexEvents();
            LoadChallenges();
        }

        /// <summary>
        /// Both writes use the account prefix current at call time, so SwitchAccount must save
        /// before changing LastAccount.
        /// </summary>
        public void SaveProgress()
        {
            PlayerPrefs.SetString(
                     PlayerPrefs.GetString("LastAccount", string.Empty) + ".ChallengeEventsV1",
                     string.Join("$|$", 
                         complexEvents.Select(
                             game => game.Key.ToString() + "$>$" + string.Join("$,$",
                                 game.Value.Select(
                                     evt => evt.Key + "$:$" + JsonUtility.ToJson(evt.Value)
                                 ).ToArray()
                             )
                         ).ToArray()
                     )
                );


            // One id:progress,checked,synced entry per challenge, the form LoadChallenges parses;
            // unsaved turn progress is not written.
            PlayerPrefs.SetString(
                    PlayerPrefs.GetString("LastAccount", string.Empty) + ".ChallengeProgressV2",
                    string.Join("|",
                        Challenges.Select(c => c.ChallengeID + ":" + c.Progress + "," + c.LastCheckedProgress + "," + c.LastSyncedProgress
                        ).ToArray()
                    )
                );
        }

        /// <summary>
        /// Treats each value as the server's total: local progress not yet synced is added on top,
        /// and the server value becomes the synced snapshot. Example: server 5, Progress 8,
        /// LastSyncedProgress 6 give Progress 7 and LastSyncedProgress 5. Every key must exist in
        /// ChallengesByID.
        /// </summary>
        public void LoadFromDictionary(Dictionary<int, int> dictionary)
        {
            LoadProgress();
            foreach (int challenge in dictionary.Keys)
                ChallengesByID[challenge].Load(
                        dictionary[challenge] + ChallengesByID[challenge].Progress - ChallengesByID[challenge].LastSyncedProgress,
                        ChallengesByID[challenge].LastCheckedProgress,
                        dictionary[challenge]);
            foreach (ChallengeDefinition challenge in Challenges)
                challenge.Load(
                        ChallengesByID[challenge.ChallengeID].Progress,
                        ChallengesByID[challenge.ChallengeID].LastCheckedProgress,
                        ChallengesByID[challenge.ChallengeID].LastSyncedProgress);
        }

        public void TryToSyncProgressWithServer()
        {
            if (sessionProvider.Initialized)
            {
                // Cleared and refilled on every attempt.
                challengeDeltas.Clear();
                foreach (ChallengeDefinition challenge in Challenges)
                {
                    // Only growth since the last sync is sent; a delta of zero or less is left
                    // out.
                    int delta = challenge.Progress - challenge.LastSyncedProgress;
                    if (delta > 0)
                        challengeDeltas[challenge.ChallengeID] = delta;
                }

                // If the levels differ, the command is sent with the client's level even when no
                // delta was found.
                if(!CollectionUtil.IsEmpty(challengeDeltas) || GetServerLevel() != GetLevel())
                    sessionProvider.Write(new NetworkCommands.SyncChallenges(challengeDeltas, GetLevel()));
            }
        }

        /// <summary>
        /// Sets each synced snapshot to the Progress held when the response arrives, then persists
        /// it.
        /// </summary>
        public void SyncSucceeded(NetworkCommands.SyncChallengesSuccess success)
        {
            foreach (ChallengeDefinition challenge in Challenges)
                challenge.MarkProgressAsSynced();
            SaveProgress();
        }

        public void MarkAllProgressAsChecked()
        {
            foreach (ChallengeDefinition challenge in Challenges)
                challenge.MarkProgressAsChecked();
            SaveProgress();
        }

        /// <summary>
        /// start and end are one-based and inclusive: start 2, end 4 touch indices 1 to 3, clipped
        /// to the list.
        /// </summary>
        public void CheatChallengeProgress(int progress, int start, int end)
        {
            for (int i = Math.Max(start - 1, 0); i < Math.Min(Challenges.Count, end); i++)
            {
                // Progress is clamped to 0..Required and the checked snapshot set to match, so
                // HasBeenChecked stays true; the synced snapshot is kept, so any increase goes out
                // at the next sync.
                int newProgress = Mathf.Clamp(progress, 0, Challenges[i].Required);
                Challenges[i].Load(newProgress, newProgress, Challenges[i].LastSyncedProgress);
            }

            SaveProgress();
        }
    }
}
