using JsonFx.Json;

namespace solnerex.core.platform.websocket.incoming
{
	/// <summary>
	/// A friend is gone from the roster.
	/// </summary>
	public class RosterRemoval : TypedMessage
	{
		[JsonName("account_id")]
		public string AccountID;
	}
}
