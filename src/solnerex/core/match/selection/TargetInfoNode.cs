using System.Collections.Generic;
using System.Linq;
using solnerex.core.localization;

namespace solnerex.core.match.selection
{
    /// <summary>
    /// A node asking for one target phrase. The phrases after it are asked in order, each as the
    /// child of the one before; after the last one the root sends the selection.
    /// </summary>
    public abstract class TargetInfoNode : ISelectionNode
    {
        protected readonly ISelectionNodeFactory factory;
        private readonly TargetInformation info;
        private readonly bool mayCancel;
        private readonly TargetInformation[] subsequent;
        private readonly string kind;
        private TargetInfoNode next;

        protected TargetInfoNode(ISelectionNodeFactory factory, TargetInformation info, bool mayCancel, ISelectionRoot root, ISelectionNode parent, IEnumerable<TargetInformation> subsequent)
            : this(factory, info, mayCancel, root, parent, subsequent, null)
        {
        }

        protected TargetInfoNode(ISelectionNodeFactory factory, TargetInformation info, bool mayCancel, ISelectionRoot root, ISelectionNode parent, IEnumerable<TargetInformation> subsequent, string kind)
        {
            this.factory = factory;
            this.info = info;
            this.mayCancel = mayCancel;
            this.subsequent = subsequent == null ? new TargetInformation[0] : subsequent.ToArray();
            this.kind = kind;
            Root = root;
            Parent = parent;
        }

        public ISelectionRoot Root { get; private set; }

        public ISelectionNode Parent { get; private set; }

        public IEnumerable<ISelectionNode> Children
        {
            get
            {
                var child = NodeToAdvanceTo();
                return child == null ? Enumerable.Empty<ISelectionNode>() : new[] { child };
            }
        }

        public virtual bool MayAdvance
        {
            get { return satisfied; }
        }

        public void Enter(bool fromCancel)
        {
            enter();
        }

        /// <summary>
        /// A node with a pick may always be cleared; backing out of the node needs mayCancel.
        /// </summary>
        public bool MayCancel
        {
            get { return mayCancel || hasClearableState; }
        }

        /// <summary>
        /// Clears this node's pick; false when there was none to clear.
        /// </summary>
        public bool Cancelled()
        {
            if (!hasClearableState)
            {
                return false;
            }
            clearState();
            return true;
        }

        /// <summary>
        /// The node for the next phrase, made once; null after the last phrase.
        /// </summary>
        public virtual ISelectionNode NodeToAdvanceTo()
        {
            if (next == null && subsequent.Length > 0)
            {
                next = factory.GetSelection(subsequent[0], true, Root, this, subsequent.Skip(1));
            }
            return next;
        }

        public string Kind
        {
            get { return GetKind(); }
        }

        protected virtual string GetKind()
        {
            return string.IsNullOrEmpty(kind) ? info.Name : kind;
        }

        public virtual LocalizableText Prompt
        {
            get { return info.TargetPrompt ?? Root.Prompt; }
        }

        /// <summary>
        /// This node's pick as it is sent with the selection.
        /// </summary>
        public TargetResponse Response
        {
            get { return getResponse(); }
        }

        protected virtual void enter() {}

        protected abstract bool satisfied { get; }

        protected abstract TargetResponse getResponse();

        protected abstract bool hasClearableState { get; }

        protected abstract void clearState();
    }
}
