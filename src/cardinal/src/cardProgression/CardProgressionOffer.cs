/*
 * Turns a serialized card progression offer into an immutable map from each archetype to the
 * archetypes it can be upgraded into. The constructor copies each option list into a fresh
 * read-only list. An implicit conversion lets a serialized offer be used wherever this type is
 * expected, turning null into null.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using solnerex.core.archetypes;

namespace cardinal.src.cardProgression
{
    public class CardProgressionOffer
    {
        public readonly ReadOnlyDictionary<ArchetypeID, ReadOnlyCollection<ArchetypeID>> UpgradeOptions;

        public CardProgressionOffer(SerializableCardProgressionOffer offer)
        {
            if (offer == null)
            {
                throw new ArgumentNullException();
            }

            var optionsBuilder = new Dictionary<ArchetypeID, ReadOnlyCollection<ArchetypeID>>();
            if (offer.UpgradeOptions != null)
            {
                foreach (var kvp in offer.UpgradeOptions)
                {
                    // Entries with a null key or a null option list are dropped rather than
                    // rejected.
                    if (kvp.Key != null && kvp.Value != null)
                    {
                        optionsBuilder.Add(kvp.Key, new List<ArchetypeID>(kvp.Value).AsReadOnly());
                    }
                }
            }

            UpgradeOptions = new ReadOnlyDictionary<ArchetypeID, ReadOnlyCollection<ArchetypeID>>(optionsBuilder);
        }

        public static implicit operator CardProgressionOffer(SerializableCardProgressionOffer offer)
        {
            return offer == null ? null : new CardProgressionOffer(offer);
        }
    }
}
