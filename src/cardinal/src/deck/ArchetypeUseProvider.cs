using System;
using System.Collections.Generic;
using System.Linq;
using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.commands;
using solnerex.core.data;
using solnerex.core.data.async;
using solnerex.core.deck;
using UnityEngine;

namespace cardinal.src.deck
{
    /// <summary>
    /// Provides the maximum number of copies in use across all user decks for any given archetype.
    /// </summary>
    public class ArchetypeUseProvider : MonoBehaviour, IAsyncData, IVersionedModel
    {
        /// <summary>
        /// The deck list is looked up in Start, so nothing here works before Start.
        /// </summary>
        private Decks decks;
        private readonly Dictionary<ArchetypeID, int> useCounts = new Dictionary<ArchetypeID, int>();

        private bool started;
        private bool requested;
        private ulong cachedDecks;

        private void Start()
        {
            decks = Finder.FindOrThrow<Decks>();
            started = true;
            requestIfNeeded();
        }

        #region IAsyncData
        void IAsyncData.Request()
        {
            requested = true;
            requestIfNeeded();
        }

        private void requestIfNeeded()
        {
            // Loading starts only once Start has run and a request has arrived, whichever happens
            // second.
            if (started && requested && !Initialized)
            {
                CommandUtil.Execute(new LoadAsyncData(decks));
            }
        }

        public bool Initialized
        {
            get
            {
                return started && decks.Initialized;
            }
        }

        private void assertInitialized()
        {
            if (!Initialized)
            {
                throw new InvalidOperationException("Not Initialized.");
            }
        }
        #endregion

        /// <summary>
        /// Bear in mind that you must request/initialize this class before calling this method.
        /// </summary>
        /// <param name="arch">The ArchetypeID of the card you wish to check for usage.</param>
        /// <returns>Number of copies of this archetype used across all decks, or 0 if none are found.</returns>
        public int CopiesInUse(ArchetypeID arch)
        {
            assertInitialized();
            updateCounts();

            int result;
            // An archetype found in no deck leaves the result at 0.
            useCounts.TryGetValue(arch, out result);
            return result;
        }

        private void updateCounts()
        {
            if (cachedDecks != decks.Version)
            {
                cachedDecks = decks.Version;
                useCounts.Clear();

                foreach (var deck in decks.All)
                {
                    // All piles of one deck are flattened and counts are summed per archetype. For
                    // example, 2 copies in one pile and 1 in another give 3.
                    var pairs = deck.Value.Piles.SelectMany(pile => pile.Value).GroupBy(pair => pair.Key, pair => pair.Value);
                    foreach (IGrouping<ArchetypeID, int> group in pairs)
                    {
                        int deckCount = group.Sum();
                        int cachedCount;
                        useCounts.TryGetValue(group.Key, out cachedCount);
                        // The value kept is the maximum across decks, not the total. Decks using 3
                        // and 2 copies record 3.
                        useCounts[group.Key] = Mathf.Max(cachedCount, deckCount);
                    }
                    
                }
            }
        }

        public ulong Version
        {
            get
            {
                // Before Start this reports 1. After Start it is decks.Version + 1, so it changes
                // whenever the decks change.
                return (started ? decks.Version : 0) + 1;
            }
        }
    }
}
