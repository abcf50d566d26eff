using JsonFx.Json;

namespace solnerex.core.asynctournament
{
    /// <summary>
    /// A tournament's leaderboard: what a win is worth on it and the prizes for its places.
    /// </summary>
    public class AsyncTournamentLeaderboard
    {
        [JsonName("winValue")]
        public int WinValue;

        [JsonName("prizeTable")]
        public AsyncTournamentPrize[] PrizeTable;
    }
}
