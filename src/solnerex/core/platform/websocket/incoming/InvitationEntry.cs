using JsonFx.Json;

namespace solnerex.core.platform.websocket.incoming
{
	/// <summary>
	/// A friend invitation, sent by From or to To.
	/// </summary>
	public class InvitationEntry : TypedMessage
	{
		[JsonName("from")]
		public string From;

		[JsonName("from_username")]
		public string FromUsername;

		[JsonName("to")]
		public string To;

		[JsonName("to_username")]
		public string ToUsername;
	}
}
