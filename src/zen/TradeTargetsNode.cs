/*
 * Drives a lantern exchange: the player picks a bank entry, then a hand entry, and the node turns
 * these into a TradeTargets reply. Select and Unselect edit the bank list and the single hand
 * slot, then rebuild PreviousSelections from them. What AvailableSelections offers depends on
 * IsBankSelected, which this class reads but never sets. FilteredOutSelections hands out the list
 * itself, so outside code may add to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using solnerex.core.commands;
using solnerex.core.ids;
using solnerex.core.localization;
using solnerex.core.match;
using solnerex.core.match.selection;
using solnerex.core.match.selection.messages;
using solnerex.core.notifications.messages;
using solnerex.core.util;

namespace zen
{
	public class TradeTargetsNode : RootSelection, IEntityListSelection
	{
		private TradeTargetsRequired message;
		/// <summary>
		/// Set only on the cancel path of getResponseMessage.
		/// </summary>
		public bool WasCancelled = false;
		
		private List<EntityID> filteredOutSelections = new List<EntityID>();
		private List<EntityID> previousSelections = new List<EntityID>();

		//selectedBank will usually have one element, unless there are two to choose from and one is selected, in which case they will be swapped.
		private List<EntityID> selectedBank = new List<EntityID>();
		/// <summary>
		/// Single hand slot; a new hand choice replaces the old one.
		/// </summary>
		private EntityID selectedHand = null;
		public bool IsBankSelected {get;set;}

		public TradeTargetsNode(TradeTargetsRequired message, ISelectionNodeFactory factory)
			: base(message, factory)
		{
			this.message = message;

		}

		public IEnumerable<EntityID> ValidInBank
		{
			get{ return message.ValidInBank;}
		}

		public IEnumerable<EntityID> ValidInHand
		{
			get{ return message.ValidInHand;}

		}

		public bool CanMakeEmperorExchange
		{
			get{ return message.CanMakeEmperorExchanges;}
		}

		public List<EntityID> SelectedBank
		{
			get{ return selectedBank;}

		}
		
		public List<EntityID> FilteredOutSelections
		{
			get{ return filteredOutSelections;}
		}

		protected override object getResponseMessage(bool cancelled)
		{
			if (cancelled)
			{
				WasCancelled = true;
				return new TradeTargets(message);
			}
			List<EntityID> ids = new List<EntityID>(selectedBank);
			// Bank entries come first, then the hand entry, e.g. [bankA, handX] or [bankA, bankB,
			// handX].
			ids.Add(selectedHand);
			return new TradeTargets(message, ids.ToArray());
		}
		
		protected override string GetKind()
		{
			return "TradeTargets"; 
		}

		public override ISelectionNode NodeToAdvanceTo()
		{
			return null;
		}
		
		public override bool MayAdvance
		{
			//if one bank is selected, and there is one lantern in the hand, you can advance.
			get{ return IsBankSelected && selectedHand != null;}
		}
		
		protected override bool hasClearableState
		{
			// Ignores FilteredOutSelections and IsBankSelected; only a picked bank entry or hand
			// entry counts as clearable.
			get{ return !CollectionUtil.IsEmpty(selectedBank) || selectedHand != null;}
		}
		
		protected override void clearState()
		{
			selectedBank.Clear();
			filteredOutSelections.Clear();
			selectedHand = null;
			UpdatePrevious();
		}

		//EntityListSelection
		public IList<EntityID> AvailableSelections
		{
			get
			{
				if (!IsBankSelected)
				{
					return ValidInBank.ToList();
				}
				else
				{
					// Union removes duplicates and keeps hand entries ahead of bank entries.
					// Filtered-out IDs are dropped only in this phase, not while the player is
					// picking from the bank.
					return ValidInHand.Union(ValidInBank).Where(x => !filteredOutSelections.Contains(x)).ToList();
				}
			}
		}
		
		public IList<EntityID> PreviousSelections
		{
			get {return previousSelections;}
		}

		public IList<EntityID> ForcedSelections 
		{
			get {return new EntityID[0];}
		}

		public void Unselect(EntityID entity)
		{
			if (selectedBank.Contains(entity))
			{
				selectedBank.Remove(entity);
			}
			if (selectedHand == entity)
			{
				selectedHand = null;
			}
			UpdatePrevious();
		}

		public void Select(EntityID entity)
		{
			if (ValidInBank.Contains(entity))
			{
				// Keeps at most two bank picks and drops the oldest: with [A, B] selected, picking
				// C gives [B, C].
				if (selectedBank.Count == 2)
				{
					selectedBank[0] = selectedBank[1];
					selectedBank[1] = entity;
				}
				else
				{
					selectedBank.Add(entity);
				}
			}
			else if (ValidInHand.Contains(entity) && !CollectionUtil.IsEmpty(selectedBank))
			{
				// Reached only when the entity is not a bank entry and at least one bank entry is
				// already picked, so an ID that is valid in both lists is always treated as a bank
				// pick.
				selectedHand = entity;
			}
			UpdatePrevious();
		}
		/// <summary>
		/// Unlike clearState, this leaves the hand choice in place.
		/// </summary>
		public void ClearBankSelection()
		{
			selectedBank.Clear();
			filteredOutSelections.Clear();
		}

		/// <summary>
		/// Rebuilds PreviousSelections from scratch in bank-then-hand order, the same order the
		/// reply uses.
		/// </summary>
		private void UpdatePrevious()
		{
			previousSelections.Clear();
			if (selectedBank != null)
			{
				foreach (var e in selectedBank)
				{
					previousSelections.Add(e);
				}
			}
			if (selectedHand != null)
			{
				previousSelections.Add(selectedHand);
			}
		}
		
		/// <summary>
		/// Both limits are fixed at two, whatever the current picks are.
		/// </summary>
		public int MaxToSelect
		{
			get {return 2;}
		}
		public int MinToSelect
		{
			get {return 2;}
		}
		
		public ISelectionNode PeekNode(EntityID entityID)
		{
			return null;
		}
	

		public override LocalizableText Prompt
		{
			get
			{
				if (!IsBankSelected)
				{
					return new LocalizableText("Exchange a Lantern? Select a Lantern to receive.");
				}
				else
				{
					return new LocalizableText("Exchange a Lantern? Select a Lantern to trade.");
				}
			}
		}
	}
}
