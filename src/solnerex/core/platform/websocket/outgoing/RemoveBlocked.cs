/*
 * Outgoing message that unblocks one account, sent as JSON with account_id and type
 * "RemoveBlocked".
 */
using JsonFx.Json;

namespace solnerex.core.platform.websocket.outgoing
{
	/// <summary>
	/// Unblocks an account.
	/// </summary>
	public class RemoveBlocked : OutgoingWebSocketMessage
	{
		[JsonName("account_id")]
		public readonly string AccountID;

		public RemoveBlocked(string accountID)
		{
			AccountID = accountID;
		}
	}
}
