using JsonFx.Json;

namespace solnerex.core.platform.websocket.incoming
{
	/// <summary>
	/// All invitations, sent and received.
	/// </summary>
	public class Invitations : TypedMessage
	{
		[JsonName("entries")]
		public InvitationEntry[] Entries;
	}
}
