using JsonFx.Json;

namespace solnerex.core.platform.websocket.outgoing
{
	/// <summary>
	/// Declines the invitation from an account.
	/// </summary>
	public class DeclineInvitation : OutgoingWebSocketMessage
	{
		[JsonName("account_id")]
		public readonly string AccountID;

		public DeclineInvitation(string accountID)
		{
			AccountID = accountID;
		}
	}
}
