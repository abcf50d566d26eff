using JsonFx.Json;

namespace solnerex.core.platform.websocket.outgoing
{
	/// <summary>
	/// Blocks an account, named by username.
	/// </summary>
	public class Block : OutgoingWebSocketMessage
	{
		[JsonName("username")]
		public readonly string Username;

		public Block(string username)
		{
			Username = username;
		}
	}
}
