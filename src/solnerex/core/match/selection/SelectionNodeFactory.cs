/*
 * Turns server selection data into a tree of selection nodes by looking up a builder delegate for
 * each runtime type. A message's exact type picks the root node. Target information is matched by
 * walking up its base types until one is mapped. Each builder passes this factory into the node it
 * makes. Nodes call back here to build the nodes for later phrases, and reach SessionWriter when
 * the answer is written.
 */
using System;
using System.Collections.Generic;
using solnerex.core.match.selection.messages;
using solnerex.core.session;

namespace solnerex.core.match.selection
{
    /// <summary>
    /// Builds selection nodes by the type of the message or target information. SelectionMap and
    /// InfoMap hold the builders; subclasses add their games' types to them. Target information
    /// of a subclass not mapped itself is built as its nearest mapped base type.
    /// </summary>
    public class SelectionNodeFactory : ISelectionNodeFactory
    {
        /// <summary>
        /// Keyed by exact message type. A subclass of a mapped message type is not found, since
        /// lookup uses GetType() without walking base types.
        /// </summary>
        protected readonly Dictionary<Type, Func<SelectionMessage, ISelectionRoot>> SelectionMap =
            new Dictionary<Type, Func<SelectionMessage, ISelectionRoot>>();

        protected readonly Dictionary<Type, Func<TargetInformation, bool, ISelectionRoot, ISelectionNode, IEnumerable<TargetInformation>, TargetInfoNode>> InfoMap =
            new Dictionary<Type, Func<TargetInformation, bool, ISelectionRoot, ISelectionNode, IEnumerable<TargetInformation>, TargetInfoNode>>();

        public SelectionNodeFactory()
        {
            // Dictionary.Add throws on a duplicate key, so a subclass replacing one of these
            // builders has to use the indexer rather than Add.
            SelectionMap.Add(typeof(SelectionWithTargetsRequired), message => new SelectionWithTargetsNode((SelectionWithTargetsRequired)message, this));

            InfoMap.Add(typeof(EntityListTargetInformation), (info, mayCancel, root, parent, subsequent) =>
                new EntityListTargetNode(this, (EntityListTargetInformation)info, mayCancel, root, parent, subsequent));
            InfoMap.Add(typeof(RevealEntityListTargetInformation), (info, mayCancel, root, parent, subsequent) =>
                new RevealEntityListTargetInfoNode(this, (RevealEntityListTargetInformation)info, mayCancel, root, parent, subsequent));
            InfoMap.Add(typeof(XTargetInformation), (info, mayCancel, root, parent, subsequent) =>
                new XTargetNode(this, (XTargetInformation)info, mayCancel, root, parent, subsequent));
            InfoMap.Add(typeof(CustomChoiceTargetInformation), (info, mayCancel, root, parent, subsequent) =>
                new CustomChoiceInfoNode(this, (CustomChoiceTargetInformation)info, mayCancel, root, parent, subsequent));
            InfoMap.Add(typeof(ArchetypeCustomChoiceTargetInformation), (info, mayCancel, root, parent, subsequent) =>
                new ArchetypeCustomChoiceInfoNode(this, (ArchetypeCustomChoiceTargetInformation)info, mayCancel, root, parent, subsequent));
        }

        /// <summary>
        /// The answers go to the session; subclasses may send them elsewhere.
        /// </summary>
        public virtual ISessionWriter SessionWriter
        {
            // Looked up through Finder on every read, not cached, so the writer used is whichever
            // is registered when RootSelection sends its answer.
            get { return Finder.FindOrThrow<ISessionWriter>(); }
        }

        public ISelectionRoot GetSelection(SelectionMessage message)
        {
            Func<SelectionMessage, ISelectionRoot> create;
            if (!SelectionMap.TryGetValue(message.GetType(), out create))
            {
                throw new ArgumentException(string.Format("No selection node for '{0}'.", message.GetType().Name));
            }
            return create(message);
        }

        public TargetInfoNode GetSelection(TargetInformation info, bool mayCancel, ISelectionRoot root, ISelectionNode parent, IEnumerable<TargetInformation> subsequent)
        {
            // An exact mapping wins over a base-type one: RevealEntityListTargetInformation uses
            // its own builder even if it derives from EntityListTargetInformation. An unmapped
            // subclass of XTargetInformation falls through to the XTargetNode builder. The loop
            // ends when BaseType gives null after object.
            for (var type = info.GetType(); type != null; type = type.BaseType)
            {
                Func<TargetInformation, bool, ISelectionRoot, ISelectionNode, IEnumerable<TargetInformation>, TargetInfoNode> create;
                if (InfoMap.TryGetValue(type, out create))
                {
                    return create(info, mayCancel, root, parent, subsequent);
                }
            }
            throw new ArgumentException(string.Format("No selection node for '{0}'.", info.GetType().Name));
        }

        /// <summary>
        /// No node for a choice among actions is in the tree, and nothing asks for one.
        /// </summary>
        public IActionSelection GetSelection(Dictionary<SelectableAction, TargetInformation[]> actions, ISelectionRoot root, ISelectionNode parent)
        {
            throw new NotSupportedException("No selection node for actions.");
        }

        public MultipleTargetInformationNode GetSelection(MultipleTargetInformation info, EntityID source, ISelectionRoot root, ISelectionNode parent)
        {
            // Not looked up in InfoMap. Every MultipleTargetInformation gets this node, which may
            // be cancelled and has no later phrases, so finishing it goes back to the parent.
            return new MultipleTargetInformationNode(this, info, source, root, parent);
        }
    }
}
