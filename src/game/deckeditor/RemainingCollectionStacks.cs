/*
 * A stack set whose counts are the collection's counts minus the removed counts for each
 * archetype. Both Counts and Version first refresh the counts, which are recomputed and pushed
 * through setAllCounts only when either source's version changes. Stacks are created through the
 * collection. Each is given a count label tied to the removed set, a collection source marker, a
 * hint and a burst component.
 */
namespace game.deckeditor
{
    using System.Collections.Generic;
    using solnerex.core.archetypes;
    using solnerex.core.collection;
    using solnerex.core.data.composition;
    using solnerex.core.data.readonlyWrappers;
    using hydra.deckeditor;

    public class RemainingCollectionStacks : ArchetypeStacks
    {
        private readonly IArchetypeStacks collection;
        private readonly IArchetypeStacks removed;

        public RemainingCollectionStacks(Archetypes archetypes, bool allowZeroStack, IArchetypeStacks collection, IArchetypeStacks removed)
            : base(archetypes, collection.Source, allowZeroStack)
        {
            this.collection = collection;
            this.removed = removed;
        }

        protected override ArchetypeStack createStack(ArchetypeComponent archetype)
        {
            // The label gets removed as its deck stacks, so its NoneLeft check looks at removed
            // stacks of the same archetype.
            ArchetypeStack stack = this.collection.Create(archetype);
            stack.Add(new DataComponent[]
                {
                    new DeckEditorCollectionCountLabel(stack, this.removed),
                    new ArchetypeSourceData(ArchetypeSourceData.Sources.Collection),
                    new DeckEditorHint(),
                    new DeckBurst()
                });
            return stack;
        }

        private ulong cachedCollection, cachedRemoved;

        /// <summary>
        /// Scratch buffer, cleared before and after use so it holds nothing between updates.
        /// </summary>
        readonly Dictionary<ArchetypeID, int> tempCounts = new Dictionary<ArchetypeID, int>();

        public override ReadOnlyDictionary<ArchetypeID, int> Counts
        {
            get
            {
                this.updateCounts();
                return base.Counts;
            }
        }

        private void updateCounts()
        {
            if (this.cachedCollection != this.collection.Version || this.cachedRemoved != this.removed.Version)
            {
                this.cachedCollection = this.collection.Version;
                this.cachedRemoved = this.removed.Version;

                this.tempCounts.Clear();
                foreach (var pair in this.collection.Counts)
                {
                    this.tempCounts.Add(pair.Key, pair.Value);
                }
                // Zero removed counts are skipped. Collection 3 with removed 2 gives 1, and an
                // archetype missing from the collection with removed 2 gives -2.
                foreach (var pair in this.removed.Counts)
                {
                    if (pair.Value != 0)
                    {
                        int value;
                        this.collection.Counts.TryGetValue(pair.Key, out value);
                        this.tempCounts[pair.Key] = value - pair.Value;
                    }
                }

                this.setAllCounts(this.tempCounts);
                this.tempCounts.Clear();
            }
        }

        public override ulong Version
        {
            get
            {
                // Refreshing the counts before reading the version keeps the version in step with
                // the latest source data.
                this.updateCounts();
                return base.Version;
            }
        }
    }
}
