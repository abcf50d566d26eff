namespace solnerex.core.platform.websocket.outgoing
{
	/// <summary>
	/// Asks for the Profile.
	/// </summary>
	public class GetProfile : OutgoingWebSocketMessage
	{
	}
}
