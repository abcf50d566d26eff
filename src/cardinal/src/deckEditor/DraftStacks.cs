using System.Collections.Generic;
using System.Linq;
using cardinal.adventure;
using solnerex.core.archetypes;
using hydra.deckeditor;

namespace cardinal.src.deckEditor
{
    /// <summary>
    /// Provides ArchetypeStacks that are based on model's DraftPickingModel choices.
    /// Note: this stack's archetypes must all come from a single source because
    /// we set the only source to collection and are accessing archetypes directly
    /// through archetypes in the stack.
    /// </summary>
    public class DraftStacks : MutableArchetypeStacks
    {
        private readonly AdventureModel model;
        private ulong cached;

        private readonly Dictionary<ArchetypeID, int> tempCounts = new Dictionary<ArchetypeID, int>();

        public DraftStacks(Archetypes archetypes, AdventureModel model) : base(archetypes,
            ArchetypeSourceData.Sources.Collection, false)
        {
            this.model = model;
        }

        /// <summary>
        /// Picks are rebuilt only when the adventure model version changes. Reading Version alone
        /// does not reload.
        /// </summary>
        public void Reload()
        {
            if (cached != model.Version)
            {
                cached = model.Version;

                // Outside the Picking state the stacks are emptied.
                if (model.State == AdventureModel.States.Picking)
                {
                    tempCounts.Clear();
                    foreach (ArchetypeID choice in model.PickingModel.Choices)
                    {
                        // Each offered choice gets exactly one copy. A repeated choice still gives
                        // a single copy.
                        tempCounts[choice] = 1;
                    }
                    // tempCounts is reused across reloads and cleared before and after, so nothing
                    // carries over.
                    setAllCounts(tempCounts);
                    tempCounts.Clear();
                }
                else
                {
                    Clear();
                }
            }
        }

        public override ulong Version
        {
            get
            {
                return base.Version;
            }
        }
    }
}
