using JsonFx.Json;
using core.data.JSON;
using solnerex.core.notifications.messages.incoming;
using solnerex.core.products;
using solnerex.core.tournament;

namespace solnerex.core.asynctournament
{
    /// <summary>
    /// Notice of the rewards that a finished tournament entry gave the account; acknowledged once read.
    /// </summary>
    [SolnerexJsonMessage(false)]
    public class AsyncTournamentRewards : Notification
    {
        [JsonName("entryID")]
        public TournamentEntryID EntryID;

        [JsonName("rewards")]
        public RewardDefinition[] Rewards;
    }
}
