/*
 * Outgoing request to play a story node's game, carrying the node ID, a deck ID and an integer
 * choice.
 */
using core.data.JSON;
using JsonFx.Json;
using solnerex.core.matchmaking;
using solnerex.core.deck;
namespace cardinal.src.stories.messages.outgoing
{
	[SolnerexJsonMessage(false)]
	public class PlayStoryGame : IWargRequest
	{
		[JsonName("storyNodeID")]
		public StoryNodeID NodeID;
		[JsonName("deckID")]
		public DeckID DeckID;
		[JsonName("choice")]
		public int Choice;
	}
}
