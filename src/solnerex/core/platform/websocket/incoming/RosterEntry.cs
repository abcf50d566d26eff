using JsonFx.Json;

namespace solnerex.core.platform.websocket.incoming
{
	/// <summary>
	/// A friend, sent alone when one is added or their presence changes.
	/// </summary>
	public class RosterEntry : TypedMessage
	{
		[JsonName("account_id")]
		public string AccountID;

		[JsonName("username")]
		public string Username;

		[JsonName("online")]
		public bool Online;
	}
}
