/*
 * Request to move an archetype into the deck. The optional flag marks it as a preliminary check
 * and defaults to false.
 */
using solnerex.core.archetypes;

namespace hydra.deckeditor.tutorials {

	public class MoveToDeckRequest : DeckEditorRequest {
		public readonly ArchetypeComponent Archetype;
		public readonly bool IsPreliminiaryCheck;
		public MoveToDeckRequest(ArchetypeComponent archetype, bool preliminaryCheck = false) {
			Archetype = archetype;
			IsPreliminiaryCheck = preliminaryCheck;
		}
	}
}
