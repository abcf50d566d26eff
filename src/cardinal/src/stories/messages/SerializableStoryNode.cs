/*
 * JSON form of a story node: ID, kind, attributes, optional node kind, state, reward claim flag,
 * and child nodes nested recursively as the same type.
 */
using JsonFx.Json;
using solnerex.core.attributes;
using solnerex.core.deck;


namespace cardinal.src.stories.messages
{
	public class SerializableStoryNode
	{
		[JsonName("id")]
		public StoryNodeID StoryNodeID;
		[JsonName("kind")]
		public Kind Kind;
		[JsonName("attributes")]
		public ReadOnlyAttributes Attributes;
		[JsonName("nodeKind")]
		public NodeKind? NodeKind;
		[JsonName("state")]
		public State State;
		[JsonName("children")]
		public SerializableStoryNode[] Children;
		[JsonName("claimRewards")]
		public bool ClaimRewards;
	}
}
