using JsonFx.Json;

namespace solnerex.core.platform.websocket.outgoing
{
	/// <summary>
	/// Invites an account, named by username, to be a friend.
	/// </summary>
	public class CreateInvitation : OutgoingWebSocketMessage
	{
		[JsonName("username")]
		public readonly string Username;

		public CreateInvitation(string username)
		{
			Username = username;
		}
	}
}
