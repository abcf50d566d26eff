using JsonFx.Json;
using solnerex.core.tournament;

namespace solnerex.core.asynctournament
{
    /// <summary>
    /// The account's current run in a tournament: its entry and its wins and losses so far.
    /// </summary>
    public class AsyncTournamentProgress
    {
        [JsonName("tournamentID")]
        public TournamentID TournamentID;

        [JsonName("entryID")]
        public TournamentEntryID EntryID;

        [JsonName("wins")]
        public int Wins;

        [JsonName("losses")]
        public int Losses;

        [JsonName("leaderboardRewardsClaimed")]
        public bool LeaderboardRewardsClaimed;

        public int TotalGames { get { return Wins + Losses; } }
    }
}
