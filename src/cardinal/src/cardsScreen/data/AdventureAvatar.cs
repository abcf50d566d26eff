/*
 * Non-selectable deck avatar fixed at construction, either given directly or looked up from the
 * adventure deck's avatar ID, and left null when that ID is missing.
 */
using cardinal.src.adventure;
using solnerex.core.archetypes;

namespace cardinal.src.cardsScreen.data
{
	public class AdventureAvatar : DeckAvatar
	{
		readonly ArchetypeComponent avatar;

		public AdventureAvatar(Archetypes archetypes, AdventureDeckInfo deck) : base(selectable: false)
		{
			archetypes.All.TryGetValue(deck.Avatar, out avatar);
		}

		public AdventureAvatar(ArchetypeComponent avatar) : base(selectable: false)
		{
			this.avatar = avatar;
		}

		public override ArchetypeComponent Avatar => this.avatar;
	}
}
