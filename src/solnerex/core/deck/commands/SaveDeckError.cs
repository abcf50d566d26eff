using JsonFx.Json;
using core.data.JSON;
using solnerex.core.localization;

namespace solnerex.core.deck.commands
{
    /// <summary>
    /// Server refusal of SaveDeck, with the reason to show.
    /// </summary>
    [SolnerexJsonMessage(false)]
    public class SaveDeckError : NetworkMessageEvent
    {
        [JsonName("error")]
        public LocalizedString Error;
    }
}
