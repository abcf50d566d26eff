using System.Collections.Generic;
using solnerex.core.deck;

namespace cardinal.src.deck
{
    /// <summary>
    /// Orders decks for the deck lists by their display name, with the default culture-sensitive
    /// string compare.
    /// </summary>
    public class DeckSort : IComparer<DeckComponent>
    {
        public int Compare(DeckComponent a, DeckComponent b)
        {
            if (ReferenceEquals(a, b))
            {
                return 0;
            }
            return string.Compare(a.GetOne<DeckNameData>().Name, b.GetOne<DeckNameData>().Name);
        }
    }
}
