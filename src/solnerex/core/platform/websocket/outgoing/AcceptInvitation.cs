using JsonFx.Json;

namespace solnerex.core.platform.websocket.outgoing
{
	/// <summary>
	/// Accepts the invitation from an account.
	/// </summary>
	public class AcceptInvitation : OutgoingWebSocketMessage
	{
		[JsonName("account_id")]
		public readonly string AccountID;

		public AcceptInvitation(string accountID)
		{
			AccountID = accountID;
		}
	}
}
