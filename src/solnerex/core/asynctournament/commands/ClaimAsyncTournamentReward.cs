using JsonFx.Json;
using core.data.JSON;
using solnerex.core.tournament;

namespace solnerex.core.asynctournament.commands
{
    /// <summary>
    /// Asks for the rewards of a finished tournament entry.
    /// </summary>
    [SolnerexJsonMessage(false)]
    public class ClaimAsyncTournamentReward : NetworkMessageEvent
    {
        [JsonName("entryID")]
        public TournamentEntryID EntryID;

        public ClaimAsyncTournamentReward(TournamentEntryID entryID)
        {
            EntryID = entryID;
        }
    }
}
