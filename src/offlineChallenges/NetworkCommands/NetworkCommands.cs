using System.Collections.Generic;
using core.data.JSON;
using solnerex.core.session;
using JsonFx.Json;

namespace offlineChallenges.NetworkCommands
{
    /// <summary>
    /// A command that is sent to the server to sync challenge progress.
    /// </summary>
    [SolnerexJsonMessage(false)]
    public class SyncChallenges
    {
        /// <summary>
        /// Keys are challenge IDs and values are unsynced increments, not totals.
        /// </summary>
        [JsonName("progress")]
        public readonly Dictionary<int, int> progress;

        [JsonName("level")]
        public int Level;

        /// <summary>
        /// Stores the passed dictionary itself; the caller reuses and clears the same instance on
        /// the next sync attempt.
        /// </summary>
        public SyncChallenges(Dictionary<int, int> progress, int level)
        {
            this.progress = progress;
            this.Level = level;
        }
    }

    /// <summary>
    /// A command that is sent to the server to reset challenge progress.
    /// </summary>
    [SolnerexJsonMessage(false)]
    public class ResetChallenges
    {
        /// <summary>
        /// Same shape as SyncChallenges, sent under the same JSON names.
        /// </summary>
        [JsonName("progress")]
        public readonly Dictionary<int, int> progress;

        [JsonName("level")]
        public int Level;

        public ResetChallenges(Dictionary<int, int> progress, int level)
        {
            this.progress = progress;
            this.Level = level;
        }
    }

    /// <summary>
    /// A response that arrives when successful.
    /// </summary>
    [SolnerexJsonMessage(false)]
    public class SyncChallengesSuccess : NetworkMessageEvent
    {
   
    }
}
