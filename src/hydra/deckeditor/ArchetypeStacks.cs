/*
 * Keeps a count for each archetype and a list of stack objects for the archetypes that currently
 * have a count, and exposes both through read-only views. Subclasses change the counts only
 * through setCount, addToCount, setAllCounts and clear, which all end in setCount or remove. Each
 * real change to a count, or to which archetypes are listed, raises the version number. The public
 * read members read Version before they touch the collections.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using solnerex.core.archetypes;
using solnerex.core.data.composition;

namespace hydra.deckeditor
{
    /// <summary>
    /// Counts by archetype and one stack for each counted archetype. A count of 0 drops the stack
    /// unless allowZeroStack is set. Stacks are made once per archetype and reused, so the data
    /// composed with a stack survives its count going to 0 and back.
    /// </summary>
    public class ArchetypeStacks : IArchetypeStacks
    {
        protected readonly Archetypes archetypes;

        private readonly ArchetypeSourceData.Sources source;
        private readonly bool allowZeroStack;

        /// <summary>
        /// counts holds exactly the listed archetypes, stacks holds their stacks in the order they
        /// were listed, and made keeps every stack ever created, removed ones included.
        /// </summary>
        private readonly Dictionary<ArchetypeID, int> counts = new Dictionary<ArchetypeID, int>();
        private readonly ReadOnlyDictionary<ArchetypeID, int> readOnlyCounts;
        private readonly Dictionary<ArchetypeID, ArchetypeStack> made = new Dictionary<ArchetypeID, ArchetypeStack>();
        private readonly List<ArchetypeStack> stacks = new List<ArchetypeStack>();
        private readonly ReadOnlyCollection<ArchetypeStack> readOnlyStacks;

        /// <summary>
        /// Starts at 1 and rises once per real change; setting an unchanged count leaves it as it
        /// is.
        /// </summary>
        private ulong version = 1;

        public ArchetypeStacks(Archetypes archetypes, ArchetypeSourceData.Sources source, bool allowZeroStack)
        {
            this.archetypes = archetypes;
            this.source = source;
            this.allowZeroStack = allowZeroStack;
            readOnlyCounts = new ReadOnlyDictionary<ArchetypeID, int>(counts);
            readOnlyStacks = stacks.AsReadOnly();
        }

        public ArchetypeSourceData.Sources Source
        {
            get { return source; }
        }

        public virtual ReadOnlyDictionary<ArchetypeID, int> Counts
        {
            get { return readOnlyCounts; }
        }

        /// <summary>
        /// Reads Version first, so subclasses that rebuild their counts lazily on a Version read
        /// are current.
        /// </summary>
        public ReadOnlyCollection<ArchetypeStack> Stacks
        {
            get
            {
                var current = Version;
                return readOnlyStacks;
            }
        }

        public int TotalCardCount
        {
            get
            {
                var current = Version;
                int total = 0;
                foreach (int count in counts.Values)
                {
                    total += count;
                }
                return total;
            }
        }

        public virtual ulong Version
        {
            get { return version; }
        }

        /// <summary>
        /// The listed stack of the archetype, or null when it is not listed.
        /// </summary>
        public ArchetypeStack Get(ArchetypeID id)
        {
            var current = Version;
            // made[id] is always present here, because setCount adds the stack to made before it
            // adds the id to counts.
            return counts.ContainsKey(id) ? made[id] : null;
        }

        public int GetCount(ArchetypeID id)
        {
            var current = Version;
            int count;
            // For an unlisted id, TryGetValue leaves count at 0, so the method returns 0.
            counts.TryGetValue(id, out count);
            return count;
        }

        public ArchetypeStack Create(ArchetypeComponent archetype)
        {
            // The returned stack starts at count 0 and is not recorded in made, counts or stacks.
            return createStack(archetype);
        }

        protected virtual ArchetypeStack createStack(ArchetypeComponent archetype)
        {
            var stack = new ArchetypeStack(archetype, 0);
            new DataComposition(stack);
            return stack;
        }

        protected void setCount(ArchetypeID id, int count)
        {
            // Only a count of exactly 0 removes the stack; when allowZeroStack is set, the
            // archetype stays listed with a count of 0.
            if (count == 0 && !allowZeroStack)
            {
                remove(id);
                return;
            }
            int old;
            // Returning early here keeps the version from rising when nothing changes.
            if (counts.TryGetValue(id, out old) && old == count)
            {
                return;
            }
            ArchetypeStack stack;
            if (!made.TryGetValue(id, out stack))
            {
                stack = createStack(archetypes.All[id]);
                made.Add(id, stack);
            }
            // An archetype listed again after removal goes to the end of stacks, not back to its
            // old position.
            if (!counts.ContainsKey(id))
            {
                stacks.Add(stack);
            }
            counts[id] = count;
            stack.Count = count;
            version++;
        }

        protected void addToCount(ArchetypeID id, int add)
        {
            int count;
            counts.TryGetValue(id, out count);
            // Example: with a stored count of 3 and add of -3, this calls setCount(id, 0), which
            // removes the stack unless allowZeroStack is set.
            setCount(id, count + add);
        }

        /// <summary>
        /// Archetypes missing from newCounts are dropped; the others take their new counts.
        /// </summary>
        protected void setAllCounts(IDictionary<ArchetypeID, int> newCounts)
        {
            // The keys are copied first because remove changes counts, and changing a Dictionary
            // while enumerating it throws.
            foreach (var id in new List<ArchetypeID>(counts.Keys))
            {
                if (!newCounts.ContainsKey(id))
                {
                    remove(id);
                }
            }
            foreach (var pair in newCounts)
            {
                setCount(pair.Key, pair.Value);
            }
        }

        protected void clear()
        {
            foreach (var id in new List<ArchetypeID>(counts.Keys))
            {
                remove(id);
            }
        }

        private void remove(ArchetypeID id)
        {
            // An unlisted id is ignored. A removed stack stays in made with Count 0, so setCount
            // reuses it later.
            if (counts.Remove(id))
            {
                ArchetypeStack stack = made[id];
                stacks.Remove(stack);
                stack.Count = 0;
                version++;
            }
        }
    }
}
