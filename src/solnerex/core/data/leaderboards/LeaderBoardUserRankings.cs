using System.Collections.Generic;
using core.data.JSON;
using JsonFx.Json;

namespace solnerex.core.data.leaderboards
{
	/// <summary>
	/// The entries around the player, grouped under their board names.
	/// </summary>
	[SolnerexJsonMessage(false)]
	public class LeaderBoardUserRankings : NetworkMessageEvent
	{
		[JsonName("entries")]
		public Dictionary<string, global::LeaderBoardEntry[]> Entries;
	}
}
