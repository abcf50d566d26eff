using JsonFx.Json;

namespace solnerex.core.platform.websocket.incoming
{
	/// <summary>
	/// The platform refused a message; on a socket not yet authenticated, its token.
	/// </summary>
	public class ServerError : TypedMessage
	{
		[JsonName("message")]
		public string Message;
	}
}
