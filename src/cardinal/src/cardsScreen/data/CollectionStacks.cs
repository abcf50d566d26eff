/*
 * Supplies the card stacks for the collection and deck-building screens, with counts taken from
 * the player's collection. Reading Version runs updateCounts, which rebuilds every count only when
 * the collection, the archetype set, soul mode or the premium toggle has changed. In soul mode,
 * cards that pass the visibility filter are seeded with zero before owned counts overwrite them.
 * As a result, cards tagged always visible appear even when none are owned.
 */
using System.Linq;
using solnerex.core.collection;
using hydra.deckeditor;
using solnerex.core.archetypes;
using System.Collections.Generic;
using hydra.attributes;
using solnerex.core.data.composition;
using cardinal.src.deck;
using log = UnityEngine.Debug;

namespace cardinal.src.cardsScreen.data {
    public class CollectionStacks : ArchetypeStacks {
        const ArchetypeSourceData.Sources source = ArchetypeSourceData.Sources.Collection;

		readonly Collection collection;
        readonly PremiumMode premiumMode;
        readonly SoulMode soulMode;
        /// <summary>
        /// Nullable so that the first comparison with a bool always differs, which forces the first
        /// rebuild.
        /// </summary>
        bool? cachedSoulMode;
        bool? cachedPremium;

        ulong cachedCollection;
        ulong cachedArchetypes;

        /// <summary>
        /// Reused buffer, cleared on each rebuild and then handed to setAllCounts.
        /// </summary>
        readonly Dictionary<ArchetypeID, int> tempCounts = new Dictionary<ArchetypeID, int>();

        public CollectionStacks(Archetypes archetypes, Collection collection, SoulMode soulMode, PremiumMode premiumMode) : base(archetypes, ArchetypeSourceData.Sources.Collection, true) {
			this.collection = collection;
            this.soulMode = soulMode;
            this.premiumMode = premiumMode;
        }

        protected override ArchetypeStack createStack(ArchetypeComponent archetype) {
            var stack = new ArchetypeStack(archetype, 0);

            var newItemData = new hydra.collection.data.NewItemData(archetype.ArchetypeID);

            var composition = new DataComposition();
            composition.Add(stack);
            composition.Add(newItemData);

            return stack;
		}

        /// <summary>
        /// Subclasses may offset each owned card's count. The default adds nothing.
        /// </summary>
        protected virtual int getCountModifier(ArchetypeID id) {
            return 0;
        }

		void updateCounts() {
            if (this.cachedCollection != collection.Version || this.cachedSoulMode != this.soulMode.IsOn || this.cachedArchetypes != this.archetypes.Version || this.cachedPremium != this.premiumMode.ToggleIsOn) {
                this.cachedCollection = collection.Version;
                this.cachedArchetypes = this.archetypes.Version;
                this.cachedSoulMode = this.soulMode.IsOn;
                this.cachedPremium = this.premiumMode.ToggleIsOn;

                this.tempCounts.Clear();

                // A zero entry is added for a card only if it is not premium (or unowned premiums
                // are shown), it is not levelable (or at least one copy is owned), and it passes
                // showInDeckbuilder.
                if (this.soulMode.IsOn) {
                    foreach (var arch in archetypes.All) {
                        var isPremium = arch.Value.GetAttribute(HydraAttributes.IsPremium).Value == true;
                        CardProgressionData cardData;
                        arch.Value.Composition.TryGetOne(out cardData);
                        var canLevel = cardData != null ? cardData.CanLevel : false;
                        var hasLeveledOne = this.collection.GetTotalCount(arch.Value.ArchetypeID) > 0;
                        if (!isPremium || this.premiumMode.ShowUnownedPremiums) {
                            if (canLevel == false || hasLeveledOne) {
                                if(showInDeckbuilder(arch.Value, archetypes, collection))
                                    this.tempCounts.Add(arch.Key, 0);
                            }
                        }
                    }
                }

                // Owned totals overwrite the zero entries. Using the indexer instead of Add avoids
                // a duplicate-key exception for cards seeded above.
                foreach (var kv in this.collection.CardCounts) {
                    ArchetypeComponent archetype = null;
                    if (this.archetypes.All.TryGetValue(kv.Key, out archetype)) {
                        if (showInDeckbuilder(archetype, archetypes, collection))
                            this.tempCounts[kv.Key] = kv.Value.Total + getCountModifier(kv.Key);
                    }
                }

                this.setAllCounts(this.tempCounts);
            }
		}

        /// <summary>
        /// Only card archetypes qualify, and a card is shown if it is tagged always visible or at
        /// least one copy is owned.
        /// </summary>
        static bool showInDeckbuilder(ArchetypeComponent arch, Archetypes archetypes, Collection collection) {
            if (!ArchetypeUtil.IsCard(arch))
                return false;
            ArchetypeTags tags = arch.GetOne<ArchetypeTags>();
            if (tags.AlwaysVisibleInCollection)
                return true;
            if (collection.GetTotalCount(arch.ArchetypeID) > 0)
                return true;
            return false;
        }

        public override ulong Version {
            get {
                // Counts are brought up to date before the version is read, so callers that check
                // Version see any rebuild made here.
                this.updateCounts();
                return base.Version;
            }
        }
	}
}
