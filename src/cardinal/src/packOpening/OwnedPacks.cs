/*
 * Counts the packs in the player's collection and exposes them as archetype stacks. Every public
 * getter first calls update, which recomputes only when both collection and archetypes are
 * initialized and the sum of their versions differs from the cached sum. A pack is any archetype
 * that carries both product data and openable data. Those with a positive collection count go into
 * the stacks and into the total.
 */
using cardinal.data;
using cardinal.util;
using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.collection;
using solnerex.core.collection.messages.incoming;
using solnerex.core.data;
using solnerex.core.data.providers;
using solnerex.core.session;
using hydra.commerce.data;
using hydra.deckeditor;
using System.Collections.Generic;
using System.Linq;

namespace cardinal.src.packOpening
{
    public class OwnedPacks : VersionedModel
    {
        private readonly Collection collection;
        private readonly Archetypes archetypes;

        private readonly MutableArchetypeStacks stacks;
        private readonly Dictionary<ArchetypeID, int> tempCounts = new Dictionary<ArchetypeID, int>();

        private SessionProvider session;
        private uint totalCount = 0;
        /// <summary>
        /// Sum of the collection and archetype versions at the last rebuild; starts at 0.
        /// </summary>
        private ulong cachedDependencies;

        public OwnedPacks(Archetypes archetypes, Collection collection)
        {
            this.archetypes = archetypes;
            this.collection = collection;
            stacks = new MutableArchetypeStacks(archetypes, ArchetypeSourceData.Sources.Collection, false);
            Finder.FindOrThrow(out session);
        }

        public IList<ArchetypeStack> Stacks
        {
            get
            {
                update();
                return stacks.Stacks;
            }
        }

        public uint TotalCount
        {
            get
            {
                update();
                return totalCount;
            }
        }

        public uint TotalOpenableCount
        {
            get
            {
                update();

                // Counts copies, not stacks: a stack of 3 openable packs adds 3.
                return (uint)Stacks
                        .Where(x => x.Archetype.GetOne<OpenableData>().IsOpenable(session.Session.ServerTimeNow()))
                        .Select(x => x.Count)
                        .Sum();
            }
        }

        private void update()
        {
            // The sum serves as a change marker: versions 4 and 7 give 11, and a bump of either
            // one changes it.
            var version = collection.Version + archetypes.Version;
            if (collection.Initialized && archetypes.Initialized && cachedDependencies != version)
            {
                cachedDependencies = version;
                // The local totalCount below shadows this field, which is why the field is written
                // through this.
                totalCount = 0;
                foreach (KeyValuePair<ArchetypeID, ArchetypeComponent> pair in archetypes.All)
                {
                    if (isPack(pair.Value))
                    {
                        int totalCount = collection.GetTotalCount(pair.Key);
                        if (totalCount > 0)
                        {
                            tempCounts.Add(pair.Key, totalCount);
                            this.totalCount += System.Convert.ToUInt32(totalCount);
                        }
                    }
                }
                // tempCounts is only scratch space; it is cleared after each rebuild, so Add never
                // meets a key left from an earlier pass.
                stacks.SetAllCounts(tempCounts);
                tempCounts.Clear();
            }
        }

        private static bool isPack(ArchetypeComponent archetype)
        {
            HydraProductData data;
            OpenableData openableData;
            return archetype.TryGetOne(out data) && archetype.TryGetOne(out openableData);
        }

        public override ulong Version
        {
            get
            {
                update();
                // Adds the stacks' own version, so a rebuild that changes the stacks also changes
                // this model's version.
                return base.Version + stacks.Version;
            }
        }
    }
}
