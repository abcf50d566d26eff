using JsonFx.Json;

namespace solnerex.core.platform.websocket.incoming
{
	/// <summary>
	/// An account this one has blocked.
	/// </summary>
	public class BlockedAccountEntry : TypedMessage
	{
		[JsonName("account_id")]
		public string AccountID;

		[JsonName("username")]
		public string Username;
	}
}
