using JsonFx.Json;

namespace solnerex.core.platform.websocket.incoming
{
	/// <summary>
	/// An account is no longer blocked.
	/// </summary>
	public class BlockedRemoval : TypedMessage
	{
		[JsonName("account_id")]
		public string AccountID;
	}
}
