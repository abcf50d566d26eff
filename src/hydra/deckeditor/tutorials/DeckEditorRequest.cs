/*
 * Defines the requests the deck editor hands to a tutorial for endorsement, and a tutorial may
 * call Deny on any of them. Each request carries what is needed to judge it: the archetype being
 * moved, the filter and value being toggled, or whether something is expanding. The filter changes
 * share a base, so one type check can allow all of them.
 */
using solnerex.core.archetypes;
using solnerex.core.endorsement;
using hydra.deckeditor.data;

namespace hydra.deckeditor.tutorials {

	public abstract class DeckEditorRequest : Request {

		protected DeckEditorRequest() {

		}
	}


	public class ExpandCollapseRequest : DeckEditorRequest {
		public readonly bool Expanded;
		public ExpandCollapseRequest(bool expanded) {
			Expanded = expanded;
		}
	}

	public class MoveFromDeckRequest : DeckEditorRequest {
		public readonly ArchetypeComponent Archetype;
		public MoveFromDeckRequest(ArchetypeComponent archetype) {
			Archetype = archetype;
		}
	}

	public abstract class FilterChangeRequest : DeckEditorRequest {
		protected FilterChangeRequest() {
		}
	}

	public class BoolFilterChangeRequest : FilterChangeRequest {
		public readonly BoolFilter Filter;
		public readonly bool Selected;
		public BoolFilterChangeRequest(BoolFilter filter, bool selected) {
			Filter = filter;
			Selected = selected;
		}
	}

	public class EnumFilterChangeRequest<T> : FilterChangeRequest where T : struct  {
		public readonly EnumFilter<T> Filter;
		public readonly T EnumValue;
		public readonly bool Selected;
		public EnumFilterChangeRequest(EnumFilter<T> filter, T enumValue, bool selected) {
			Filter = filter;
			EnumValue = enumValue;
			Selected = selected;
		}
	}
	
	/// <summary>
	/// Carries no data: the type alone marks an attempt to leave the editor.
	/// </summary>
	public class ExitEditorRequest : DeckEditorRequest {
		
	}
	
	public class FinishDeckRequest : DeckEditorRequest {
		
	}
}
