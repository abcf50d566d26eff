using System.Collections.Generic;
using core.data.JSON;
using JsonFx.Json;

namespace solnerex.core.data.leaderboards
{
	/// <summary>
	/// Asks for the top Count entries of each named board; answered by LeaderBoardRankings or
	/// LeaderBoardQueryFailed.
	/// </summary>
	[SolnerexJsonMessage(false)]
	public class GetLeaderBoardRankings : NetworkMessageEvent
	{
		[JsonName("count")]
		public int Count;

		[JsonName("boardNames")]
		public List<string> BoardNames;
	}
}
