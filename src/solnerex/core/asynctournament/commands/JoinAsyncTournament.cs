using JsonFx.Json;
using core.data.JSON;
using solnerex.core.deck;

namespace solnerex.core.asynctournament.commands
{
    /// <summary>
    /// Asks to join a tournament, paying with the named currency, with the deck to play its runs.
    /// </summary>
    [SolnerexJsonMessage(false)]
    public class JoinAsyncTournament : NetworkMessageEvent
    {
        [JsonName("tournamentID")]
        public TournamentID TournamentID;

        [JsonName("currency")]
        public string Currency;

        [JsonName("deckID")]
        public DeckID DeckID;

        public JoinAsyncTournament(TournamentID tournamentID, string currency, DeckID deckID)
        {
            TournamentID = tournamentID;
            Currency = currency;
            DeckID = deckID;
        }
    }
}
