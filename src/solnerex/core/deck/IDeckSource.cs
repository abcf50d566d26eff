using solnerex.core.data.@async;

namespace solnerex.core.deck
{
    /// <summary>
    /// Where Decks gets the player's decks from; Version moves when the list or a deck changes.
    /// </summary>
    public interface IDeckSource : IAsyncData, IVersionedModel
    {
        ReadOnlyDictionary<DeckID, DeckComponent> All { get; }

        DeckComponent Create(SerializableDeck deck);
    }
}
