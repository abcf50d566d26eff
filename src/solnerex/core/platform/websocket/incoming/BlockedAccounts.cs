using JsonFx.Json;

namespace solnerex.core.platform.websocket.incoming
{
	/// <summary>
	/// All blocked accounts.
	/// </summary>
	public class BlockedAccounts : TypedMessage
	{
		[JsonName("entries")]
		public BlockedAccountEntry[] Entries;
	}
}
