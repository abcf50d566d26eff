/*
 * Deck selection that runs as an enumerator and exposes the chosen deck, the AI difficulty, the
 * ranked choice and whether editing was requested.
 */
using solnerex.core.deck;
using System.Collections;
using hydra.enums;

namespace cardinal.src.deck.selection
{
    public interface IDeckSelectCommand:IEnumerator
    {
        bool IsRankedSelected { get; }
        AIDifficulties SelectedDifficulty { get; }
        DeckComponent SelectedDeck { get; }
        bool EditRequested { get; }
    }
}
