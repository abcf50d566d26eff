using JsonFx.Json;
using solnerex.core.localization;
using solnerex.core.wargServer;

namespace solnerex.core.asynctournament
{
    /// <summary>
    /// A tournament as the server defines it: its names, its run rules and the times of its
    /// phases (shown, open, entries closed, resolved, gone).
    /// </summary>
    public class AsyncTournamentDefinition
    {
        [JsonName("tournamentID")]
        public TournamentID ID;

        [JsonName("name")]
        public string Name;

        [JsonName("title")]
        public LocalizedString Title;

        [JsonName("maxRuns")]
        public int MaxRuns;

        [JsonName("run")]
        public AsyncTournamentRun Run;

        [JsonName("leaderboard")]
        public AsyncTournamentLeaderboard Leaderboard;

        [JsonName("previewTime")]
        public WargTime PreviewTime;

        [JsonName("startTime")]
        public WargTime StartTime;

        [JsonName("entryClosingTime")]
        public WargTime EntryClosingTime;

        [JsonName("resolutionTime")]
        public WargTime ResolutionTime;

        [JsonName("disappearTime")]
        public WargTime DisappearTime;

        [JsonName("img")]
        public string Img;

        public bool HasLeaderboard()
        {
            return Leaderboard != null;
        }

        [JsonName("description")]
        public LocalizedString Description;
    }
}
