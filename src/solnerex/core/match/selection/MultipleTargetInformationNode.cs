using System.Collections.Generic;

namespace solnerex.core.match.selection
{
    /// <summary>
    /// The targets picked for one source of a multiple selection. Finishing it goes back to the
    /// parent, where the next source is chosen.
    /// </summary>
    public class MultipleTargetInformationNode : EntityListTargetNode
    {
        public MultipleTargetInformationNode(ISelectionNodeFactory factory, MultipleTargetInformation info, EntityID source, ISelectionRoot root, ISelectionNode parent)
            : base(factory, info, true, root, parent, new TargetInformation[0])
        {
            Source = source;
        }

        public EntityID Source { get; private set; }

        public override ISelectionNode NodeToAdvanceTo()
        {
            return Parent;
        }
    }
}
