using JsonFx.Json;
using core.data.JSON;
using solnerex.core.localization;

namespace solnerex.core.asynctournament
{
    /// <summary>
    /// Server refusal of a tournament reward claim, with the reason to show.
    /// </summary>
    [SolnerexJsonMessage(false)]
    public class ClaimAsyncTournamentRewardError : NetworkMessageEvent
    {
        [JsonName("error")]
        public LocalizedString Error;
    }
}
