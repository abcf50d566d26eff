/*
 * Keeps the player's discard choice for one request: Select and Unselect edit a list of chosen
 * hand entities, MayAdvance opens only at the exact required count, and the reply lists the
 * entities in the order they were chosen. No node follows this one, and clearing state empties the
 * list.
 */
using System.Collections.Generic;
using System.Linq;
using solnerex.core.localization;
using solnerex.core.match;
using solnerex.core.match.selection;

namespace zen
{
	/// <summary>
	/// Discarding down to the lantern limit: the player toggles lanterns in the hand until exactly
	/// as many as required are chosen.
	/// </summary>
	public class DiscardTargetsNode : RootSelection, IEntityListSelection
	{
		private DiscardTargetsRequired message;
		private List<EntityID> previousSelections = new List<EntityID>();

		public DiscardTargetsNode(DiscardTargetsRequired message, ISelectionNodeFactory factory)
			: base(message, factory)
		{
			this.message = message;
		}

		public IEnumerable<EntityID> ValidInHand
		{
			get{ return message.ValidInHand;}
		}

		protected override object getResponseMessage(bool cancelled)
		{
			return new DiscardTargets(message, previousSelections.ToArray());
		}

		protected override string GetKind()
		{
			return "DiscardTargets";
		}

		public override ISelectionNode NodeToAdvanceTo()
		{
			return null;
		}

		public override bool MayAdvance
		{
			get{ return previousSelections.Count == message.NumberToDiscard;}
		}

		protected override bool hasClearableState
		{
			get{ return previousSelections.Count > 0;}
		}

		protected override void clearState()
		{
			previousSelections.Clear();
		}

		//EntityListSelection
		public IList<EntityID> AvailableSelections
		{
			// Hand lanterns not yet chosen; a new list is built on every read, so editing it does
			// not change the selection.
			get{ return ValidInHand.Where(x => !previousSelections.Contains(x)).ToList();}
		}

		public IList<EntityID> PreviousSelections
		{
			get {return previousSelections;}
		}

		public IList<EntityID> ForcedSelections
		{
			get {return new EntityID[0];}
		}

		public void Select(EntityID entity)
		{
			// Ignores entities outside the valid hand, repeats and picks past the limit: with 2 to
			// discard and 2 already chosen, a third Select does nothing.
			if (ValidInHand.Contains(entity) && !previousSelections.Contains(entity) && previousSelections.Count < message.NumberToDiscard)
			{
				previousSelections.Add(entity);
			}
		}

		public void Unselect(EntityID entity)
		{
			// Removing an entity that was not chosen leaves the list unchanged.
			previousSelections.Remove(entity);
		}

		public int MaxToSelect
		{
			get {return message.NumberToDiscard;}
		}
		public int MinToSelect
		{
			get {return message.NumberToDiscard;}
		}

		public ISelectionNode PeekNode(EntityID entityID)
		{
			return null;
		}
	}
}
