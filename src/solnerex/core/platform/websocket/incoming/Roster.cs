/*
 * Incoming message with the whole friend list, read from JSON.
 */
using JsonFx.Json;

namespace solnerex.core.platform.websocket.incoming
{
	/// <summary>
	/// All friends.
	/// </summary>
	public class Roster : TypedMessage
	{
		/// <summary>
		/// Same entry type the platform sends alone for one friend.
		/// </summary>
		[JsonName("entries")]
		public RosterEntry[] Entries;
	}
}
