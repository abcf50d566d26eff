/*
 * From collection and archetype data, works out for each archetype how many copies could be
 * summoned to reach the deck maximum, and how many owned copies above that maximum could be
 * melted. It also totals the melt extras by rarity and overall. Start finds the session,
 * collection and archetypes and creates the dictionaries, so the count readers need Start to have
 * run. Each count reader calls updateCountsFromCollection, which rebuilds every tally only when
 * the sum of the collection and archetype versions changes; Version reports the same sum.
 */
namespace hydra.commerce
{
    using System;
    using solnerex.core;
    using solnerex.core.archetypes;
    using solnerex.core.collection;
    using solnerex.core.data;
    using solnerex.core.data.@async;
    using solnerex.core.data.composition;
    using solnerex.core.data.providers;
    using solnerex.core.session;
    using enums;
    using UnityEngine;
    using System.Collections.Generic;
    using cardinal.data;
    using solnerex.core.data.readonlyWrappers;

    public class SinglesCommerceProvider : MonoBehaviour, IAsyncData, IVersionedModel
    {
        private SessionProvider session;
        private Collection collection;
        private Archetypes archetypes;

        /// <summary>
        /// Throws unless the session, collection and archetypes are all initialized.
        /// </summary>
        private void assertInitialized()
        {
            if (!this.Initialized)
            {
                throw new InvalidOperationException("Not Initialized.");
            }
        }

        public bool Initialized
        {
            get { return this.session.Initialized && this.collection.Initialized && this.archetypes.Initialized; }
        }

        private Dictionary<ArchetypeID, uint> summonable;
        private Dictionary<ArchetypeID, uint> extras;
        /// <summary>
        /// Keyed with RaritiesComparer.Default, like ValidRarities.
        /// </summary>
        private readonly Dictionary<Rarities, uint> extrasByRarity = new Dictionary<Rarities, uint>(RaritiesComparer.Default);

        private ReadOnlyDictionary<ArchetypeID, uint> _Extras;

        private uint totalExtras;

        private void Start()
        {
            this.session = SessionProvider.Find();

            this.summonable = new Dictionary<ArchetypeID, uint>();
            this.extras = new Dictionary<ArchetypeID, uint>();
            // The read-only wrapper is created once over extras, so callers holding it see the
            // contents as they are cleared and refilled.
            this._Extras = new ReadOnlyDictionary<ArchetypeID, uint>(this.extras);

            this.collection = Collection.Find();
            this.archetypes = Archetypes.Find();
        }

        /// <summary>
        /// Nothing is requested here; counts are derived on demand from the collection.
        /// </summary>
        void IAsyncData.Request()
        {
        }

        public uint Summonable(ArchetypeID id)
        {
            this.updateCountsFromCollection();

            uint count;
            this.summonable.TryGetValue(id, out count);
            return count;
        }

        public ReadOnlyDictionary<ArchetypeID, uint> Extras
        {
            get
            {
                this.updateCountsFromCollection();
                return this._Extras;
            }
        }

        public uint TotalExtras
        {
            get
            {
                this.updateCountsFromCollection();
                return this.totalExtras;
            }
        }

        public uint GetExtras(Rarities rarity)
        {
            this.updateCountsFromCollection();

            uint count;
            this.extrasByRarity.TryGetValue(rarity, out count);
            return count;
        }

        private ulong cachedCollection;

        private void updateCountsFromCollection()
        {
            ulong newlyCached = this.collection.Version + this.archetypes.Version;

            if (this.cachedCollection != newlyCached)
            {
                this.cachedCollection = newlyCached;
                this.summonable.Clear();
                this.extras.Clear();
                this.extrasByRarity.Clear();
                this.totalExtras = 0;
                // If either source is uninitialized, the tallies stay empty while the version is
                // still cached.
                if (this.collection.Initialized && this.archetypes.Initialized)
                {
                    foreach (var pair in this.archetypes.All)
                    {
                        HydraCardTypeData cardType;
                        HydraRarityData rarity; 
                        // An archetype is skipped when it lacks card type or rarity data, when its
                        // rarity value is null, or when the rarity is not in ValidRarities.
                        if (pair.Value.TryGetOne(out cardType) && pair.Value.TryGetOne(out rarity) && rarity.Value != null)
                        {
                            if (ValidRarities.Contains(rarity.Value.Value))
                            {
                                int max;
                                // The Unique supertype selects the unique instance limit; every
                                // other card uses the default limit.
                                if (cardType.Has(Supertypes.Unique))
                                {
                                    max = deckbuilder.DeckConstants.Default.MaxCardInstancesUnique;
                                }
                                else
                                {
                                    max = deckbuilder.DeckConstants.Default.MaxCardInstancesDefault;
                                }

                                int owned = this.collection.GetTotalCount(pair.Key);
                                // With max 3, owning 5 gives summons 0 and melts 2, and owning 1
                                // gives summons 2 and melts 0; Mathf.Max keeps both at zero or
                                // above.
                                uint summons = Convert.ToUInt32(Mathf.Max(0, max - owned));
                                uint melts = Convert.ToUInt32(Mathf.Max(0, owned - max));

                                // An archetype is recorded only if it can be soul summoned or soul
                                // trapped, so some shortfalls and surpluses are left out of the
                                // tallies.
                                if (summons > 0 && ArchetypeUtil.IsSoulSummonable(pair.Value))
                                {
                                    this.summonable.Add(pair.Key, summons);
                                }

                                if (melts > 0 && ArchetypeUtil.IsSoulTrappable(pair.Value))
                                {
                                    this.extras.Add(pair.Key, melts);
                                    uint present;
                                    this.extrasByRarity.TryGetValue(rarity.Value.Value, out present);
                                    // Melts add onto the rarity's running total; two rares with 2
                                    // and 1 extras give 3 for Rare.
                                    this.extrasByRarity[rarity.Value.Value] = present + melts;
                                    this.totalExtras += melts;
                                }
                            }
                        }
                    }
                }
            }
        }

        private static void countArchetype(Archetypes archetypes, Collection collection, ArchetypeComponent arch, Dictionary<ArchetypeID, int> summonable, Dictionary<ArchetypeID, int> extras, Dictionary<Rarities, int> extrasByRarity, ref int totalExtras)
        {
        }

        public ulong Version
        {
            get { return this.archetypes.Version + this.collection.Version; }
        }

        public static SinglesCommerceProvider Find()
        {
            return Finder.FindOrThrow<SinglesCommerceProvider>();
        }

        /// <summary>
        /// The only rarities that enter the summon and melt tallies, compared with
        /// RaritiesComparer.Default.
        /// </summary>
        public static ReadOnlyHashSet<Rarities> ValidRarities = new ReadOnlyHashSet<Rarities>(RaritiesComparer.Default, new[]
                        {
                            Rarities.Common,
                            Rarities.Uncommon,
                            Rarities.Rare,
                            Rarities.Epic
                        });
    }
}
