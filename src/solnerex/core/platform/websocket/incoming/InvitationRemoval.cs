using JsonFx.Json;

namespace solnerex.core.platform.websocket.incoming
{
	/// <summary>
	/// The invitation between this account and AccountID is gone (declined or cancelled).
	/// </summary>
	public class InvitationRemoval : TypedMessage
	{
		[JsonName("account_id")]
		public string AccountID;
	}
}
