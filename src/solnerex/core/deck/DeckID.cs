/*
 * Typed identifier for decks, built from a string or a Guid.
 */
using System;
using solnerex.core.ids;

namespace solnerex.core.deck
{
    public class DeckID : TypedID<DeckID>
    {
        public DeckID(string id) : base(id)
        {
        }

        public DeckID(Guid id) : base(id)
        {
        }
    }
}
