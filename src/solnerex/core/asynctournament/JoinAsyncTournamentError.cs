using JsonFx.Json;
using core.data.JSON;
using solnerex.core.localization;

namespace solnerex.core.asynctournament
{
    /// <summary>
    /// Server refusal of a tournament request, with the reason to show.
    /// </summary>
    [SolnerexJsonMessage(false)]
    public class JoinAsyncTournamentError : NetworkMessageEvent
    {
        [JsonName("error")]
        public LocalizedString Error;
    }
}
