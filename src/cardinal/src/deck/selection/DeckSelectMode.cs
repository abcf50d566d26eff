/*
 * Contexts in which a deck is chosen, with None as the last value.
 */
namespace cardinal.src.deck.selection
{
	public enum DeckSelectMode
	{
		Story,
		FriendChallenge,
		Gauntlet,
		Play,
		None
	}
}
