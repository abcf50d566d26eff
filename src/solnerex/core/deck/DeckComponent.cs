/*
 * Holds one deck's name, lock string, named piles and attributes as a data component. Its Version
 * rises when the name or lock string changes and also moves with the pile map's own version.
 * UpdateWith pulls a SerializableDeck with the same DeckID into this component, and
 * ToSerializableDeck builds one back from the current state. Attribute changes go through
 * UpdateAttributes or ReplaceAttributes and are not part of Version.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using solnerex.core.archetypes;
using solnerex.core.attributes;
using solnerex.core.data.composition;
using solnerex.core.ids;

namespace solnerex.core.deck
{
    public class DeckComponent : DataComponent, IVersionedModel
    {
        public readonly DeckID DeckID;

        readonly VersionedMap<string, Pile> piles;
        readonly MutableAttributes attributes;

        /// <summary>
        /// Set by markDirty and folded into version only on the next Version read.
        /// </summary>
        bool dirty;
        ulong version = 1;

        public DeckComponent(DeckID deckID, string name, IDictionary<string, Pile> piles, string deckLocked, MutableAttributes attributes)
        {
            DeckID = deckID;
            Name = name;
            this.piles = new VersionedMap<string, Pile>(piles);
            DeckLocked = deckLocked;
            this.attributes = attributes;
        }

        public string Name { get; private set; }

        public ReadOnlyVersionedMap<string, Pile> Piles => piles.AsReadOnly;

        public string DeckLocked { get; private set; }

        public void UpdateWith(SerializableDeck deck)
        {
            if (deck == null) throw new ArgumentNullException();
            if (deck.DeckID != DeckID) throw new InvalidOperationException("DeckIDs do not match.");
            if (Name != deck.Name)
            {
                Name = deck.Name;
                markDirty();
            }
            if (DeckLocked != deck.DeckLocked)
            {
                DeckLocked = deck.DeckLocked;
                markDirty();
            }
            // Every pile is rebuilt from its serialized id array even when unchanged, and then the
            // whole map is replaced through Set.
            var newPiles = new Dictionary<string, Pile>();
            foreach (var pair in deck.Piles)
            {
                newPiles[pair.Key] = new Pile(pair.Key, pair.Value);
            }
            piles.Set(newPiles);
            ReplaceAttributes(deck.Attributes);
        }

        public void UpdateAttributes(IEnumerable<IAttribute> newAttributes) => attributes.UpdateWith(newAttributes);

        public void ReplaceAttributes(IEnumerable<IAttribute> newAttributes) => attributes.ReplaceWith(newAttributes);

        public ulong Version
        {
            get
            {
                // Several changes between two reads bump version only once: if the name and lock
                // both change, version goes from 1 to 2, and with a pile map version of 3 the
                // getter returns 5.
                if (dirty)
                {
                    dirty = false;
                    version++;
                }
                return version + piles.Version;
            }
        }

        void markDirty() => dirty = true;

        /// <summary>
        /// A null deck converts to null instead of throwing.
        /// </summary>
        public static implicit operator ReadOnlyAttributes(DeckComponent deck) => deck?.attributes.AsReadOnly;

        public SerializableDeck ToSerializableDeck()
        {
            var deck = new SerializableDeck();
            deck.Attributes = attributes.Clone();
            deck.DeckID = DeckID;
            deck.DeckLocked = DeckLocked;
            deck.Name = Name;

            // Pile.ToArray gives the ids in their stored order, duplicates included, so the piles
            // keep the shape that UpdateWith read in.
            deck.Piles = piles.ToDictionary(pair => pair.Key, pair => pair.Value.ToArray());

            return deck;
        }
    }
}
