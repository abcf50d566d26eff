/*
 * Outgoing message naming a completed story node together with an integer choice.
 */
using JsonFx.Json;
using solnerex.core.deck;
using core.data.JSON;

namespace cardinal.src.stories.messages.outgoing
{
	[SolnerexJsonMessage(false)]
	class CompleteStoryNode
	{
		[JsonName("storyNodeID")]
		public StoryNodeID NodeID;
		[JsonName("choice")]
		public int Choice;
	}
}
