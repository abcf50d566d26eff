using JsonFx.Json;
using solnerex.core.products;

namespace solnerex.core.asynctournament
{
    /// <summary>
    /// The rules of one run of a tournament: it ends at MaxWins wins or MaxLosses losses; its
    /// prizes go by the wins of the run, its entry fee is paid to join (none: free).
    /// </summary>
    public class AsyncTournamentRun
    {
        [JsonName("maxWins")]
        public int MaxWins;

        [JsonName("maxLosses")]
        public int MaxLosses;

        [JsonName("allowDeckSwitching")]
        public bool AllowDeckSwitching;

        [JsonName("prizeTable")]
        public AsyncTournamentPrize[] PrizeTable;

        [JsonName("entryFee")]
        public RewardDefinition[] EntryFee;

        public int MaxGames { get { return MaxWins + MaxLosses - 1; } }
    }
}
