/*
 * Outgoing message type with no fields, so it serializes with no data.
 */
using core.data.JSON;

namespace cardinal.src.stories.messages.outgoing
{
	[SolnerexJsonMessage(false)]
	public class GetAllStories
	{
	}
}
