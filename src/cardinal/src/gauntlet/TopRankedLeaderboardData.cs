/*
 * Data component that carries a top-ranked leaderboard standings message in a read-only field.
 */
using solnerex.core.asynctournament.messages;
using solnerex.core.data.composition;

namespace cardinal.src.gauntlet
{
    public class TopRankedLeaderboardData : DataComponent
    {
        public readonly AsyncTournamentLeaderboardTopRankedStandings Leaderboard;

        public TopRankedLeaderboardData(AsyncTournamentLeaderboardTopRankedStandings leaderboard)
        {
            Leaderboard = leaderboard;
        }
    }
}
