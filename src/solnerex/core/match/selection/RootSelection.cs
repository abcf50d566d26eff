using System;
using System.Collections.Generic;
using solnerex.core.localization;
using solnerex.core.match.selection.messages;

namespace solnerex.core.match.selection
{
    /// <summary>
    /// The root of a selection offer: moves the current node through the tree and writes the
    /// response message to the session when the offer is finished or declined.
    /// </summary>
    public abstract class RootSelection : ISelectionRoot
    {
        protected readonly ISelectionNodeFactory factory;
        private readonly SelectionMessage message;
        protected readonly List<ISelectionNode> children = new List<ISelectionNode>();

        protected RootSelection(SelectionMessage message, ISelectionNodeFactory factory)
        {
            this.message = message;
            this.factory = factory;
            Current = this;
        }

        public ISelectionNode Current { get; private set; }

        public event Action<ISelectionNode> OnChoiceEntered = delegate { };
        public event Action OnSelectionSent = delegate { };

        /// <summary>
        /// Goes on to the node the current one leads to; when it leads nowhere the selection is sent.
        /// </summary>
        public void Advance()
        {
            if (!Current.MayAdvance)
            {
                throw new InvalidOperationException(string.Format("The '{0}' selection may not advance.", Current.Kind));
            }
            var next = Current.NodeToAdvanceTo();
            if (next == null)
            {
                send(false);
            }
            else
            {
                // Coming back to the root commits the pick made below it, so the root starts over.
                if (next == this)
                {
                    clearState();
                }
                enter(next, false);
            }
        }

        /// <summary>
        /// Clears the current node's pick; a node without one backs out to its parent, clearing the
        /// parent's pick that led to it, and the root without one declines the offer.
        /// </summary>
        public void Cancel()
        {
            if (!Current.MayCancel)
            {
                throw new InvalidOperationException(string.Format("The '{0}' selection may not be cancelled.", Current.Kind));
            }
            if (Current.Cancelled())
            {
                return;
            }
            if (Current == this)
            {
                send(true);
            }
            else
            {
                Current.Parent.Cancelled();
                enter(Current.Parent, true);
            }
        }

        private void enter(ISelectionNode node, bool fromCancel)
        {
            Current = node;
            node.Enter(fromCancel);
            OnChoiceEntered(node);
        }

        private void send(bool cancelled)
        {
            factory.SessionWriter.Write(getResponseMessage(cancelled));
            OnSelectionSent();
        }

        public ISelectionRoot Root
        {
            get { return this; }
        }

        public ISelectionNode Parent
        {
            get { return null; }
        }

        public IEnumerable<ISelectionNode> Children
        {
            get { return children; }
        }

        public abstract bool MayAdvance { get; }

        public virtual bool MayCancel
        {
            get { return true; }
        }

        public void Enter(bool fromCancel) {}

        public bool Cancelled()
        {
            if (!hasClearableState)
            {
                return false;
            }
            clearState();
            return true;
        }

        public abstract ISelectionNode NodeToAdvanceTo();

        public string Kind
        {
            get { return GetKind(); }
        }

        protected virtual string GetKind()
        {
            return message.GetType().Name;
        }

        public virtual LocalizableText Prompt
        {
            get { return message.Prompt; }
        }

        protected abstract object getResponseMessage(bool cancelled);

        protected abstract bool hasClearableState { get; }

        protected abstract void clearState();
    }
}
