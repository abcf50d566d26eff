using JsonFx.Json;
using core.data.JSON;

namespace solnerex.core.asynctournament.commands
{
    /// <summary>
    /// Asks for the account's own standing in a tournament's leaderboard with the Above standings
    /// ranked before it and the Below standings ranked after it.
    /// </summary>
    [SolnerexJsonMessage(false)]
    public class GetPlayerRankAndSurroundingStandings : NetworkMessageEvent
    {
        [JsonName("tournamentID")]
        public TournamentID TournamentID;

        [JsonName("above")]
        public int Above;

        [JsonName("below")]
        public int Below;

        public GetPlayerRankAndSurroundingStandings(TournamentID tournamentID, int above, int below)
        {
            TournamentID = tournamentID;
            Above = above;
            Below = below;
        }
    }
}
