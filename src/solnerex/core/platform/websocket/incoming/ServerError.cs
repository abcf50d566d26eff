using JsonFx.Json;

namespace solnerex.core.platform.websocket.incoming
{
	/// <summary>
	/// The platform refused a message (its code: 404 for an account it can't find); on a socket not
	/// yet authenticated, its token.
	/// </summary>
	public class ServerError : TypedMessage
	{
		[JsonName("message")]
		public string Message;

		[JsonName("code")]
		public int Code;
	}
}
