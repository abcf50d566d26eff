/*
 * Manages a choice of one source entity at a time, each source owning a child target-selection
 * node built from the message's target map. Sources whose child reports it may advance count as
 * finished and appear as previous selections; the rest appear as available. Selecting a source
 * stores it, and NodeToAdvanceTo then hands control to that source's child. The response maps each
 * finished source to a copy of its child's own previous selections.
 */
using System.Collections.Generic;
using System.Linq;
using solnerex.core.match.selection.messages;

namespace solnerex.core.match.selection {
	public class MultipleSelectionWithTargetsNode : RootSelection, IEntityListSelection, ISelectionNode {
		private EntityID SelectedEntity;
		private readonly MultipleSelectionWithTargetsRequired message;
		private readonly IDictionary<EntityID, MultipleTargetInformationNode> targetSelections;
		/// <summary>
		/// Both lists are cleared and refilled on every read of their properties, so a list
		/// returned earlier changes on the next read.
		/// </summary>
		private readonly IList<EntityID> available = new List<EntityID>(); 
		private readonly IList<EntityID> previous = new List<EntityID>(); 

		public MultipleSelectionWithTargetsNode(MultipleSelectionWithTargetsRequired message, ISelectionNodeFactory factory) : base(message, factory) {
			this.message = message;
			targetSelections = new Dictionary<EntityID, MultipleTargetInformationNode>();

			foreach (var item in message.TargetMap) {
				// The child gets this node as both its root and its parent, so it reports back
				// here.
				var selection = factory.GetSelection(item.Value, item.Key, (ISelectionRoot)this, (ISelectionNode)this);
				children.Add(selection);
				targetSelections.Add(item.Key, selection);
			}
		}

		public IDictionary<EntityID, IList<EntityID>> CommitedSelections => finishedSelections.ToDictionary(x => x.Source, y => new List<EntityID>(y.PreviousSelections) as IList<EntityID>);

		private IEnumerable<MultipleTargetInformationNode> finishedSelections {
			get {
				foreach (var kvp in targetSelections) {
					if (kvp.Value.MayAdvance) {
						yield return kvp.Value;
					}
				}
			}
		}

		private IEnumerable<MultipleTargetInformationNode> pendingSelections {
			get {
				foreach (var kvp in targetSelections) {
					if (!kvp.Value.MayAdvance) {
						yield return kvp.Value;
					}
				}
			}
		}

		public override bool MayAdvance {
			get {
				// While a source is picked, the node can advance into that source's child.
				if (SelectedEntity != null) {
					return true;
				}
				// With no source picked, the node may advance only when every forced target is
				// finished, e.g. forced {A} and finished {A, B} gives true.
				var previous = new HashSet<EntityID>(PreviousSelections);
				return previous.IsSupersetOf(message.ForcedTargets);
			}
		}

		public override bool MayCancel {
			get { return SelectedEntity != null; }
		}

		protected override object getResponseMessage(bool cancelled) {
			return Outgoing.MultipleSelectionWithTargets(message, new Dictionary<EntityID, IList<EntityID>>(CommitedSelections));
		}

		public override ISelectionNode NodeToAdvanceTo() {
			ISelectionNode toReturn = null;
			if (SelectedEntity != null) {
				toReturn = targetSelections[SelectedEntity];
			}
			return toReturn;
		}

		public ISelectionNode PeekNode(EntityID entityID) {
			return targetSelections[entityID];
		}

		public IList<EntityID> AvailableSelections {
			get {
				available.Clear();
				if (SelectedEntity == null) {
					// Nothing is offered while a source is picked, so a second source can't be
					// selected.
					foreach (var node in pendingSelections) {
						available.Add(node.Source);
					}
				}
				return available;
			}
		}

		public IList<EntityID> PreviousSelections {
			get {
				previous.Clear();
				if (SelectedEntity == null) {
					foreach (var node in finishedSelections) {
						previous.Add(node.Source);
					}
				} else {
					// While a source is picked, only that source is listed as previous.
					previous.Add(SelectedEntity);
				}
				return previous;
			}
		}

		public IList<EntityID> ForcedSelections {
			get {
				return message.ForcedTargets;
			}
		}
		
		public void Select(EntityID entity) {
			// Only pending sources can be selected.
			if (!AvailableSelections.Contains(entity)) {
				throw new System.InvalidOperationException("Attempted to select an entity that was not valid for selection.");
			}
			SelectedEntity = entity;
		}

		public void Unselect(EntityID entity) {
			if (entity == SelectedEntity) {
				SelectedEntity = null;
			} else if (PreviousSelections.Contains(entity)) {
				// A finished source is cancelled through its child node, and SelectedEntity is
				// left unchanged.
				targetSelections[entity].Cancelled();
			} else {
				throw new System.InvalidOperationException("Attempted to unselect an entity that was not previously selected.");
			}
		}

		public int MaxToSelect {
			get {
				return 1;
			}
		}

		public int MinToSelect {
			get {
				int min;
				// No further pick is required once advancing is already allowed.
				if (MayAdvance) {
					min = 0;
				} else {
					min = 1;
				}
				return min;
			}
		}

		protected override bool hasClearableState {
			get {
				return SelectedEntity != null;
			}
		}

		protected override void clearState() {
			SelectedEntity = null;
		}
	}
}
