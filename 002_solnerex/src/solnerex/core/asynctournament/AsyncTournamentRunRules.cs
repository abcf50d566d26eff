using JsonFx.Json;

namespace solnerex.core.asynctournament
{
    /// <summary>
    /// The rules of one run of a tournament: it ends at MaxWins wins or MaxLosses losses.
    /// </summary>
    public class AsyncTournamentRunRules
    {
        [JsonName("maxWins")]
        public int MaxWins;

        [JsonName("maxLosses")]
        public int MaxLosses;

        [JsonName("allowDeckSwitching")]
        public bool AllowDeckSwitching;

        public int MaxGames { get { return MaxWins + MaxLosses - 1; } }
    }
}
