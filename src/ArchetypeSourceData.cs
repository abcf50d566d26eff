/*
 * Tags a data composition with where its card entry comes from: the collection or the deck.
 */
using solnerex.core.data.composition;

public class ArchetypeSourceData : DataComponent
{
    public enum Sources
    {
        Collection,
        Deck,
    }

    public readonly Sources Source;

    public ArchetypeSourceData(Sources source)
    {
        Source = source;
    }
}
