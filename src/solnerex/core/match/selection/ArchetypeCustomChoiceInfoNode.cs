/*
 * A selection node that asks the player to pick one integer, offered against the attribute sets in
 * its target info's Archs list. The pick is kept as a nullable number. Entering the node or
 * clearing it resets the pick to null. The node counts as satisfied and clearable only once Select
 * has stored a value, and that value then becomes an IntTargetResponse. PeekNode returns
 * NodeToAdvanceTo's result whatever number is passed.
 */
using System.Collections.Generic;
using solnerex.core.attributes;

namespace solnerex.core.match.selection
{
    internal class ArchetypeCustomChoiceInfoNode : TargetInfoNode, IArchetypeCustomChoice, ISingleIntegerChoice
    {
        private ArchetypeCustomChoiceTargetInformation targetInfo;
        public ArchetypeCustomChoiceInfoNode(ISelectionNodeFactory factory, 
                                              ArchetypeCustomChoiceTargetInformation info, 
                                              bool mayCancel, ISelectionRoot root, 
                                              ISelectionNode parent, 
                                              IEnumerable<TargetInformation> subsequent)
            : base(factory, info, mayCancel, root, parent, subsequent)
        {
            // Kept as the concrete type so Buttons can reach Archs without a cast.
            targetInfo = info;
        }

        protected override void enter()
        {
            // Each entry starts with no pick, so a value left from an earlier visit cannot satisfy
            // the node.
            SelectedNumber = null;
        }

        protected override bool satisfied
        {
            get { return SelectedNumber.HasValue; }
        }
        protected override TargetResponse getResponse()
        {
            // Only reached once satisfied is true; Nullable.Value throws InvalidOperationException
            // if no number was picked.
            return new IntTargetResponse(SelectedNumber.Value);
        }

        protected override bool hasClearableState
        {
            get
            {
                return SelectedNumber.HasValue;
            }
        }
        /// <summary>
        /// Always null: this choice is not tied to a source entity.
        /// </summary>
        public EntityID SourceEntity { get { return null; } }
        public IList<MutableAttributes> Buttons
        {
            get { return targetInfo.Archs; }
        }

       public int? SelectedNumber
        {
            get;
            private set;
        }
        public void Select(int selection)
        {
            SelectedNumber = selection;
        }
        protected override void clearState()
        {
            SelectedNumber = null;
        }


        public ISelectionNode PeekNode(int number)
        {
            return NodeToAdvanceTo();
        }        
    }
}
