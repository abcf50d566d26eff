/*
 * Unity component that passes listing, creation, initialization state, version and data requests
 * through to the IDeckSource given by SetSource. Until SetSource is called, Initialized reports
 * false, and All, Create, Version and Request need a source to be set first.
 */
using UnityEngine;
using solnerex.core.attributes;
using solnerex.core.data;
using solnerex.core.data.@async;
using solnerex.core.data.composition;
using System;

namespace solnerex.core.deck
{
    public sealed class Decks : MonoBehaviour, IAsyncData, IVersionedModel
    {
        static readonly Type[] requiredComponents = new[] { typeof(DeckComponent), typeof(DeckNameData) };

        IDeckSource source;

        public ReadOnlyDictionary<DeckID, DeckComponent> All => source.All;

        public void SetSource(IDeckSource source) => this.source = source;

        public DeckComponent Create(SerializableDeck deck)
        {
            var newDeck = source.Create(deck);
            return newDeck;
        }

        public bool Initialized => source != null && source.Initialized;

        public ulong Version => source.Version;

        void IAsyncData.Request() => source.Request();

        public static Decks Find() => Finder.FindOrThrow<Decks>();
    }
}
