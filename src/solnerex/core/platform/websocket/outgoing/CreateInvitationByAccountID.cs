using JsonFx.Json;

namespace solnerex.core.platform.websocket.outgoing
{
	/// <summary>
	/// Invites an account to be a friend.
	/// </summary>
	public class CreateInvitationByAccountID : OutgoingWebSocketMessage
	{
		[JsonName("account_id")]
		public readonly string AccountID;

		public CreateInvitationByAccountID(string accountID)
		{
			AccountID = accountID;
		}
	}
}
