using System.Collections.Generic;
using System.Linq;
using solnerex.core.match.selection.messages;
using solnerex.core.match.selection.messages.outgoing;

namespace solnerex.core.match.selection
{
    /// <summary>
    /// The root of a SelectionWithTargetsRequired offer: the player picks one entity of the target
    /// map, then the target phrases listed for it in order. The answer carries the entity and each
    /// phrase's response; a declined offer answers with no entity.
    /// </summary>
    public class SelectionWithTargetsNode : RootSelection, IEntityListSelection
    {
        private readonly SelectionWithTargetsRequired message;
        private readonly Dictionary<EntityID, TargetInfoNode> firstNodes = new Dictionary<EntityID, TargetInfoNode>();
        private readonly List<EntityID> previous = new List<EntityID>();
        private EntityID selected;

        public SelectionWithTargetsNode(SelectionWithTargetsRequired message, ISelectionNodeFactory factory)
            : base(message, factory)
        {
            this.message = message;
        }

        public IList<EntityID> AvailableSelections
        {
            get { return selected == null ? message.TargetMap.Keys.ToList() : new List<EntityID>(); }
        }

        public IList<EntityID> PreviousSelections
        {
            get { return previous; }
        }

        public IList<EntityID> ForcedSelections
        {
            get { return new List<EntityID>(); }
        }

        public int MaxToSelect
        {
            get { return 1; }
        }

        public int MinToSelect
        {
            get { return message.Forced ? 1 : 0; }
        }

        public void Select(EntityID entity)
        {
            if (selected == null && message.TargetMap.ContainsKey(entity))
            {
                selected = entity;
                previous.Add(entity);
            }
        }

        public void Unselect(EntityID entity)
        {
            if (selected != null && selected == entity)
            {
                clearState();
            }
        }

        /// <summary>
        /// The node of the entity's first target phrase, made once per entity; null when the
        /// entity has no phrases.
        /// </summary>
        public ISelectionNode PeekNode(EntityID entityID)
        {
            TargetInfoNode node;
            if (!firstNodes.TryGetValue(entityID, out node))
            {
                var infos = message.TargetMap[entityID] ?? new TargetInformation[0];
                if (infos.Length > 0)
                {
                    node = factory.GetSelection(infos[0], true, this, this, infos.Skip(1));
                }
                firstNodes[entityID] = node;
            }
            return node;
        }

        public override bool MayAdvance
        {
            get { return selected != null; }
        }

        /// <summary>
        /// A forced offer can't be declined; a pick can always be cleared.
        /// </summary>
        public override bool MayCancel
        {
            get { return selected != null || !message.Forced; }
        }

        public override ISelectionNode NodeToAdvanceTo()
        {
            return selected == null ? null : PeekNode(selected);
        }

        /// <summary>
        /// The responses of the selected entity's phrases, in the order they were asked.
        /// </summary>
        protected IList<TargetResponse> getResponses()
        {
            var responses = new List<TargetResponse>();
            var node = selected == null ? null : PeekNode(selected) as TargetInfoNode;
            while (node != null)
            {
                responses.Add(node.Response);
                node = node.NodeToAdvanceTo() as TargetInfoNode;
            }
            return responses;
        }

        protected override object getResponseMessage(bool cancelled)
        {
            if (cancelled)
            {
                return new SelectionWithTargets(message, null, null);
            }
            return new SelectionWithTargets(message, selected, getResponses());
        }

        protected override bool hasClearableState
        {
            get { return selected != null; }
        }

        protected override void clearState()
        {
            selected = null;
            previous.Clear();
            firstNodes.Clear();
        }
    }
}
