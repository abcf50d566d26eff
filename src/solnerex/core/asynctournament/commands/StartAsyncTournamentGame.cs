using JsonFx.Json;
using core.data.JSON;
using solnerex.core.deck;
using solnerex.core.matchmaking;
using solnerex.core.tournament;

namespace solnerex.core.asynctournament.commands
{
    /// <summary>
    /// Asks for the next match of a joined tournament entry, with the deck to play it; a null deck
    /// plays the deck locked to the entry.
    /// </summary>
    [SolnerexJsonMessage(false)]
    public class StartAsyncTournamentGame : NetworkMessageEvent, IWargRequest, IRequest
    {
        [JsonName("entryID")]
        public TournamentEntryID EntryID;

        [JsonName("deckID")]
        public DeckID DeckID;

        public StartAsyncTournamentGame(TournamentEntryID entryID, DeckID deckID)
        {
            EntryID = entryID;
            DeckID = deckID;
        }
    }
}
