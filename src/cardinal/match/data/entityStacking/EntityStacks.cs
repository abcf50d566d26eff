/*
 * Groups a parent entity's children into counted stacks, using a pluggable grouper and an optional
 * sort. Stacks are rebuilt lazily whenever Stacks or Version is read and the child list or any
 * child's version has moved. Existing EntityStack objects are reused, keyed by a representative
 * entity, so a stack keeps its identity across rebuilds while its count is refreshed.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using solnerex.core.data.composition;
using solnerex.core.match;

namespace cardinal.match.data.entityStacking
{
    public class EntityStacks : VersionedModel
    {
        private readonly EntityComponent parent;
        private readonly IEntityGrouper grouper;
        private readonly IComparer<EntityStack> sort;

        public EntityStacks
        (
            EntityComponent             parent,
            IEntityGrouper              grouper,
            IComparer<EntityStack>      sort     = null
        )
        {
            this.parent = parent;
            this.grouper = grouper;
            this.sort = sort;
            // A read-only view over the stacks list, so it stays current after rebuilds without
            // reallocating.
            _Stacks = stacks.AsReadOnly();
        }

        /// <summary>
        /// Holds the version of each child as seen at the last rebuild; cacheIsDirty checks these
        /// one by one.
        /// </summary>
        private readonly Dictionary<EntityComponent, ulong> cachedChildren = new Dictionary<EntityComponent, ulong>();
        /// <summary>
        /// At the start of each rebuild this holds every old representative; any that are not
        /// matched again are dropped from stacksByRep.
        /// </summary>
        private readonly List<EntityComponent> tempToRemove = new List<EntityComponent>();
        private readonly Dictionary<EntityComponent, EntityStack> stacksByRep = new Dictionary<EntityComponent, EntityStack>();
        private readonly List<EntityStack> stacks = new List<EntityStack>();
        private readonly ReadOnlyCollection<EntityStack> _Stacks;

        private ulong cachedList = 0;

        private bool cacheIsDirty()
        {
            if(cachedList != parent.Children.Version)
                return true;

            foreach(var child in parent.Children)
            {
                if(cachedChildren[child] != child.Version)
                    return true;
            }

            return false;
        }

        public ReadOnlyCollection<EntityStack> Stacks
        {
            get
            {
                updateStacks();
                return _Stacks;
            }
        }

        private void updateStacks()
        {
            if(!cacheIsDirty())
                return;

            cachedList = parent.Children.Version;
            cachedChildren.Clear();
            tempToRemove.Clear();

            tempToRemove.AddRange(stacksByRep.Keys);
            stacks.Clear();
            foreach(var group in grouper.Group(parent.Children))
            {
                int count = 0;

                EntityComponent repEntity = null;
                foreach(var entity in group)
                {
                    cachedChildren[entity] = entity.Version;
                    count++;

                    // The first entity is the default representative, but a later one that already
                    // owns a stack takes over, so a group containing a former representative keeps
                    // that stack. For example, a group [A, B] where B had a stack reuses B's
                    // stack.
                    if(repEntity == null || stacksByRep.ContainsKey(entity))
                        repEntity = entity;
                }

                EntityStack stack;
                if(stacksByRep.TryGetValue(repEntity, out stack))
                    tempToRemove.Remove(repEntity);                
                else
                {
                    stack = createStack(repEntity, count);
                    stacksByRep.Add(repEntity, stack);
                }

                stacks.Add(stack);
                stack.Count = count;
            }

            foreach(var entity in tempToRemove)
                stacksByRep.Remove(entity);
            tempToRemove.Clear();

            if(sort != null)
                stacks.Sort(sort);

            markDirty();
        }

        private EntityStack createStack(EntityComponent entity, int count)
        {
            var stack = new EntityStack(entity, count);
            new DataComposition(stack);
            return stack;
        }

        public override ulong Version
        {
            get
            {
                // Rebuilds first, so any pending change to the children is applied before the base
                // version is read.
                updateStacks();
                return base.Version;
            }
        }
    }
}
