/*
 * Base data component for a deck's avatar; whether it may be selected is fixed when it is
 * constructed.
 */
using solnerex.core.archetypes;
using solnerex.core.data.composition;

namespace cardinal.src.cardsScreen.data
{
	public abstract class DeckAvatar : VersionedDataComponent
	{
		public readonly bool Selectable;

		public abstract ArchetypeComponent Avatar { get; }

		protected DeckAvatar(bool selectable)
		{
			this.Selectable = selectable;
		}
	}
}
