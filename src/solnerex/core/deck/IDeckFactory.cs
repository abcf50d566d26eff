namespace solnerex.core.deck
{
    /// <summary>
    /// Builds a deck component, with the parts the game hangs on it, from its serialized form.
    /// </summary>
    public interface IDeckFactory
    {
        DeckComponent Create(SerializableDeck deck);
    }
}
