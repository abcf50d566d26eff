/*
 * Outgoing message that ends a friendship, sent as JSON with account_id and type
 * "RemoveRelationship".
 */
using JsonFx.Json;

namespace solnerex.core.platform.websocket.outgoing
{
	/// <summary>
	/// Removes a friend.
	/// </summary>
	public class RemoveRelationship : OutgoingWebSocketMessage
	{
		[JsonName("account_id")]
		public readonly string AccountID;

		public RemoveRelationship(string accountID)
		{
			AccountID = accountID;
		}
	}
}
