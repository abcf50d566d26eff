/*
 * Outgoing message naming one story under "story".
 */
using core.data.JSON;

namespace cardinal.src.stories.messages.outgoing
{
	[SolnerexJsonMessage(false)]
	public class GetStoryStatus
	{
		[JsonFx.Json.JsonName("story")]
		public string Story;
	}
}
