using core.data.JSON;
using JsonFx.Json;

namespace cardinal.src.landing.messages.incoming
{
	/// <summary>
	/// The server's message of the day. An empty ID means there is none; title and message are
	/// localization keys, and the address with its button text may be left out.
	/// </summary>
	[SolnerexJsonMessage(false)]
	public class MessageOfTheDay : NetworkMessageEvent
	{
		[JsonName("id")]
		public string ID;

		[JsonName("title")]
		public string Title;

		[JsonName("message")]
		public string Message;

		[JsonName("url")]
		public string URL;

		[JsonName("urlText")]
		public string URLText;
	}
}
