namespace solnerex.core.platform.websocket.outgoing
{
	/// <summary>
	/// Asks for the Roster.
	/// </summary>
	public class GetRoster : OutgoingWebSocketMessage
	{
	}
}
