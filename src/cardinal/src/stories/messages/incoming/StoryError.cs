/*
 * Incoming network message carrying a localized story error text.
 */
using core.data.JSON;
using solnerex.core.localization;

namespace cardinal.src.stories.messages.incoming
{
	[SolnerexJsonMessage(false)]
	public class StoryError : NetworkMessageEvent
	{
		[JsonFx.Json.JsonName("message")]
		public LocalizableText Message;
	}
}
