using JsonFx.Json;

namespace solnerex.core.platform.websocket.incoming
{
	/// <summary>
	/// A chat line from another account.
	/// </summary>
	public class ChatReceived : TypedMessage
	{
		[JsonName("from")]
		public string From;

		[JsonName("message")]
		public string Message;
	}
}
