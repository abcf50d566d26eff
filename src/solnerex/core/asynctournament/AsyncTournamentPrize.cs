using JsonFx.Json;
using solnerex.core.products;

namespace solnerex.core.asynctournament
{
    /// <summary>
    /// One prize tier: the rewards for a result from Start to End, both included (wins of a run,
    /// or places on a leaderboard).
    /// </summary>
    public class AsyncTournamentPrize
    {
        [JsonName("start")]
        public int Start;

        [JsonName("end")]
        public int End;

        [JsonName("rewards")]
        public RewardDefinition[] Rewards;
    }
}
