using JsonFx.Json;

namespace solnerex.core.platform.websocket.outgoing
{
	/// <summary>
	/// A chat line to another account.
	/// </summary>
	public class Chat : OutgoingWebSocketMessage
	{
		[JsonName("to")]
		public readonly string To;

		[JsonName("message")]
		public readonly string Message;

		public Chat(string to, string message)
		{
			To = to;
			Message = message;
		}
	}
}
