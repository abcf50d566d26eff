/*
 * Incoming network message holding every story root under "stories".
 */
namespace cardinal.src.stories.messages
{
	[core.data.JSON.SolnerexJsonMessage(false)]
	public class AllStories : NetworkMessageEvent
	{
		[JsonFx.Json.JsonName("stories")]
		public SerializableStoryRoot[] Stories;
	}
}
