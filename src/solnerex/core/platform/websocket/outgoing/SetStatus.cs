using JsonFx.Json;

namespace solnerex.core.platform.websocket.outgoing
{
	/// <summary>
	/// Sets the status friends see.
	/// </summary>
	public class SetStatus : OutgoingWebSocketMessage
	{
		[JsonName("status")]
		public readonly string Status;

		public SetStatus(string status)
		{
			Status = status;
		}
	}
}
