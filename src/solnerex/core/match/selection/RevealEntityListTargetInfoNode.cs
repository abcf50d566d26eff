/*
 * An entity-list target node that, through IRevealChoice, also exposes the entities being revealed
 * and their read-only attributes. These are read straight from the
 * RevealEntityListTargetInformation given at construction, while selection itself is inherited
 * from EntityListTargetNode.
 */
namespace solnerex.core.match.selection
{
    using attributes;
    using System.Collections.Generic;

    class RevealEntityListTargetInfoNode : EntityListTargetNode, IRevealChoice
    {
        RevealEntityListTargetInformation targetInfo;
        #region IRevealChoice implementation

        public RevealEntityListTargetInfoNode(ISelectionNodeFactory factory, RevealEntityListTargetInformation info, bool mayCancel, ISelectionRoot root, ISelectionNode parent, IEnumerable<TargetInformation> subsequent)
            : base(factory, info, mayCancel, root, parent, subsequent)
        {
            this.targetInfo = info;
        }

        /// <summary>
        /// Keyed by entity ID, and each value is that entity's read-only attribute set.
        /// </summary>
        public IDictionary<EntityID, ReadOnlyAttributes> RevealedEntities
        {
            get
            {
                return targetInfo.RevealEntities;
            }
        }

        #endregion
    }
}
