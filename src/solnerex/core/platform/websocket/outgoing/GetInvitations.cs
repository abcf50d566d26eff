namespace solnerex.core.platform.websocket.outgoing
{
	/// <summary>
	/// Asks for the Invitations.
	/// </summary>
	public class GetInvitations : OutgoingWebSocketMessage
	{
	}
}
