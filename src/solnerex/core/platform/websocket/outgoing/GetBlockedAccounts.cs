namespace solnerex.core.platform.websocket.outgoing
{
	/// <summary>
	/// Asks for the BlockedAccounts.
	/// </summary>
	public class GetBlockedAccounts : OutgoingWebSocketMessage
	{
	}
}
