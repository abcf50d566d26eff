using System;
using System.Collections.Generic;
using System.Linq;

namespace solnerex.core.match.selection
{
    /// <summary>
    /// Asks the player to pick entities from the phrase's valid targets. The phrase is done when
    /// NumberToSelect (or every valid target) is picked, or earlier once MinimumToSelect is reached
    /// when that is not -1.
    /// </summary>
    public class EntityListTargetNode : TargetInfoNode, IEntityListSelection
    {
        private readonly EntityListTargetInformation targetInfo;
        private readonly List<EntityID> selected = new List<EntityID>();

        public EntityListTargetNode(ISelectionNodeFactory factory, EntityListTargetInformation info, bool mayCancel, ISelectionRoot root, ISelectionNode parent, IEnumerable<TargetInformation> subsequent)
            : base(factory, info, mayCancel, root, parent, subsequent)
        {
            targetInfo = info;
        }

        protected override bool satisfied
        {
            get { return selected.Count >= MinToSelect; }
        }

        protected override TargetResponse getResponse()
        {
            return new EntityListTargetResponse(selected);
        }

        protected override bool hasClearableState
        {
            get { return selected.Count > 0; }
        }

        protected override void clearState()
        {
            selected.Clear();
        }

        #region IEntityListSelection implementation

        /// <summary>
        /// The valid targets not yet picked; none once MaxToSelect are picked.
        /// </summary>
        public IList<EntityID> AvailableSelections
        {
            get
            {
                if (selected.Count >= MaxToSelect)
                {
                    return new List<EntityID>();
                }
                return targetInfo.ValidTargets.Except(selected).ToList();
            }
        }

        public IList<EntityID> PreviousSelections
        {
            get { return selected; }
        }

        public IList<EntityID> ForcedSelections
        {
            get { return new List<EntityID>(); }
        }

        public void Select(EntityID entity)
        {
            if (!AvailableSelections.Contains(entity))
            {
                throw new InvalidOperationException("Attempted to select an entity that was not valid for selection.");
            }
            selected.Add(entity);
        }

        public void Unselect(EntityID entity)
        {
            if (!selected.Remove(entity))
            {
                throw new InvalidOperationException("Attempted to unselect an entity that was not previously selected.");
            }
        }

        public int MaxToSelect
        {
            get { return Math.Min(targetInfo.NumberToSelect, targetInfo.ValidTargets.Length); }
        }

        public int MinToSelect
        {
            get { return targetInfo.MinimumToSelect >= 0 ? Math.Min(targetInfo.MinimumToSelect, MaxToSelect) : MaxToSelect; }
        }

        /// <summary>
        /// The entity does not change where the selection goes next.
        /// </summary>
        public ISelectionNode PeekNode(EntityID entityID)
        {
            return NodeToAdvanceTo();
        }

        #endregion
    }
}
