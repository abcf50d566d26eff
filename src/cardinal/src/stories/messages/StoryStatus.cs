/*
 * Incoming network message carrying a story node tree under "status".
 */
using core.data.JSON;

namespace cardinal.src.stories.messages
{
	[SolnerexJsonMessage(false)]
	public class StoryStatus : NetworkMessageEvent
	{
		[JsonFx.Json.JsonName("status")]
		public SerializableStoryNode Status;
	}
}
