using JsonFx.Json;

namespace solnerex.core.platform.websocket.outgoing
{
	/// <summary>
	/// Cancels the invitation sent to username.
	/// </summary>
	public class RemoveInvitation : OutgoingWebSocketMessage
	{
		[JsonName("username")]
		public readonly string Username;

		public RemoveInvitation(string username)
		{
			Username = username;
		}
	}
}
