using JsonFx.Json;

namespace solnerex.core.platform.websocket.outgoing
{
	/// <summary>
	/// A message to the platform socket, sent as JSON with its class name under "type".
	/// </summary>
	public abstract class OutgoingWebSocketMessage
	{
		[JsonName("type")]
		public readonly string Type;

		protected OutgoingWebSocketMessage()
		{
			Type = GetType().Name;
		}
	}
}
