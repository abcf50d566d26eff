/*
 * Holds one challenge's required amount and its progress in two layers: Process adds event scores
 * into TurnProgress, which Save folds into Progress and Revert discards. LastCheckedProgress and
 * LastSyncedProgress are snapshots of Progress taken by the Mark methods, so comparing them with
 * Progress shows what is new since the player last looked or since the last server sync.
 * Subclasses supply the scoring, name and icon, and tags are attached by chaining TaggedAs.
 */
using System.Collections.Generic;

namespace offlineChallenges
{
    public abstract class ChallengeDefinition
    {
        private List<string> tags = new List<string>();

        public ChallengeDefinition(int id, int amount)
        {
            ChallengeID = id;
            Required = amount;
        }

        public int ChallengeID { get; private set; }
        public int Required { get; private set; }
        public int TurnProgress { get; private set; }
        public int Progress { get; private set; }

        public int LastCheckedProgress { get; private set; }
        public int LastSyncedProgress { get; private set; }

        public void MarkProgressAsChecked()
        {
            LastCheckedProgress = Progress;
        }
        public void MarkProgressAsSynced()
        {
            LastSyncedProgress = Progress;
        }

        public void Save()
        {
            // Example: Progress 7 and TurnProgress 4 give Progress 11, so with Required 10
            // Completed becomes true here rather than when the events were scored.
            Progress += TurnProgress;
            TurnProgress = 0;
        }

        public void Revert()
        {
            TurnProgress = 0;
        }

        public void Process(OfflineChallenges.Event evt)
        {
            TurnProgress += scoreEvent(evt);
        }

        /// <summary>
        /// True if the player has met the requirements of this challenge.
        /// </summary>
        public bool Completed
        {
            get
            {
                return Progress >= Required;
            }
        }

        public bool LastCheckedProgressCompleted
        {
            get
            {
                return LastCheckedProgress >= Required;
            }
        }

        public bool HasBeenChecked
        {
            get
            {
                // True when nothing has been saved since the last check, e.g. checked at 5 with
                // Progress still 5.
                return LastCheckedProgress >= Progress;
            }
        }

        /// <summary>
        /// Called to process an event and return the amount it progresses this
        /// challenge.
        /// </summary>
        protected abstract int scoreEvent(OfflineChallenges.Event evt);

        public ChallengeDefinition TaggedAs(params string[] tags)
        {
            // Duplicates are kept; returning this lets calls chain after construction.
            foreach (string tag in tags)
                this.tags.Add(tag);
            return this;
        }

        public bool HasTag(string tag)
        {
            return tags.Contains(tag);
        }

        /// <summary>
        /// The icon that should be used when representing this challenge.
        /// </summary>
        public abstract string Icon { get; }

        /// <summary>
        /// The name of the challenge.
        /// </summary>
        public abstract string Name { get; }

        /// <summary>
        /// Replaces only Progress; TurnProgress and both snapshots keep their values.
        /// </summary>
        public void LoadProgress(int progress)
        {
            this.Progress = progress;
        }

        public void Load(int progress, int lastChecked, int lastSynced)
        {
            this.Progress = progress;
            this.LastCheckedProgress = lastChecked;
            this.LastSyncedProgress = lastSynced;
        }
    }
}
