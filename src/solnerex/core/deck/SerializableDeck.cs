/*
 * JSON shape of a deck, with field names set by JsonName attributes. Defaults give an empty name,
 * empty attributes and no piles.
 */
using System;
using System.Collections.Generic;
using solnerex.core.archetypes;
using solnerex.core.attributes;
using solnerex.core.ids;
using JsonFx.Json;

namespace solnerex.core.deck
{
    public class SerializableDeck
    {
        DeckID _DeckID;
        [JsonName("deckID")]
        public DeckID DeckID
        {
            // An unset DeckID reads as a shared DeckID built from Guid.Empty instead of null.
            get { return _DeckID ?? EMPTY_DECKID; }
            set { _DeckID = value; }
        }

        static readonly DeckID EMPTY_DECKID = new DeckID(Guid.Empty);

        [JsonName("deckLocked")]
        public string DeckLocked;

        [JsonName("deckName")]
        public string Name = string.Empty;

        [JsonName("attributes")]
        public MutableAttributes Attributes = new MutableAttributes();

        [JsonName("piles")]
        public Dictionary<string, ArchetypeID[]> Piles = new Dictionary<string, ArchetypeID[]>();
    }
}
