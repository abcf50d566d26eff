using System.Collections.Generic;
using System.Collections.ObjectModel;
using solnerex.core.data.composition;
using hydra.deckeditor;
using hydra.deckeditor.data;
using cardinal.src.deck;

namespace solnerex.core.archetypes
{
    /// <summary>
    /// The stacks of a collection that pass every filter, as card items for the deck editor. The
    /// filters test the archetype's composition; the items are the stacks' compositions. Items are
    /// rebuilt when the stacks or a filter change version, and sorted when asked to be.
    /// </summary>
    public class CollectionSource : ICardSource
    {
        private readonly IArchetypeStacks collection;
        private readonly bool sorted;
        private readonly DeckEditFilter[] filters;
        private readonly IComparer<DataComposition> comparer = new DeckComparer();

        private readonly List<DataComposition> items = new List<DataComposition>();
        private readonly ReadOnlyCollection<DataComposition> readOnlyItems;
        private ulong cachedSource;
        private ulong version;

        public CollectionSource(IArchetypeStacks collection, bool sorted = false, params DeckEditFilter[] filters)
        {
            this.collection = collection;
            this.sorted = sorted;
            this.filters = filters;
            readOnlyItems = items.AsReadOnly();
        }

        public ArchetypeID RememberedArchetype { get; set; }

        public IComparer<DataComposition> ItemComparer
        {
            get { return comparer; }
        }

        public ReadOnlyCollection<DataComposition> Items
        {
            get
            {
                update();
                return readOnlyItems;
            }
        }

        public ulong Version
        {
            get
            {
                update();
                return version;
            }
        }

        /// <summary>
        /// All stacks of the collection, filters not applied.
        /// </summary>
        public ReadOnlyCollection<ArchetypeStack> UnfilteredStacks
        {
            get { return collection.Stacks; }
        }

        public int TotalCardCount
        {
            get { return collection.TotalCardCount; }
        }

        /// <summary>
        /// Index of the archetype's item, or -1 when the filters leave it out.
        /// </summary>
        public int IndexOf(ArchetypeID id)
        {
            update();
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i].GetOne<ArchetypeStack>().Archetype.ArchetypeID == id)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Nothing in the tree reads this; the base names no entry.
        /// </summary>
        protected virtual int lastModifiedIndex
        {
            get { return -1; }
        }

        private ulong sourceVersion()
        {
            ulong sum = collection.Version;
            foreach (var filter in filters)
            {
                sum += filter.Version;
            }
            return sum;
        }

        private void update()
        {
            ulong current = sourceVersion();
            if (current == cachedSource)
            {
                return;
            }
            cachedSource = current;
            items.Clear();
            foreach (ArchetypeStack stack in collection.Stacks)
            {
                if (matches(stack.Archetype.Composition))
                {
                    items.Add(stack.Composition);
                }
            }
            if (sorted)
            {
                items.Sort(comparer);
            }
            version++;
        }

        private bool matches(DataComposition card)
        {
            foreach (var filter in filters)
            {
                if (!filter.Matches(card))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
