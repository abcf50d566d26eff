namespace solnerex.core.platform.websocket.incoming
{
	/// <summary>
	/// The platform accepted the socket's token.
	/// </summary>
	public class Authenticated : TypedMessage
	{
	}
}
