/*
 * Typed identifier for deck formats, built from either a string or a Guid.
 */
using System;
using solnerex.core.ids;

namespace solnerex.core.deck
{
    public class DeckFormatID : TypedID<DeckFormatID>
    {
        public DeckFormatID(string id) : base(id)
        {
        }

        public DeckFormatID(Guid id) : base(id)
        {
        }
    }
}
