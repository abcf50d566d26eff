using System.Collections.Generic;
using core.data.JSON;
using JsonFx.Json;

namespace solnerex.core.data.leaderboards
{
	/// <summary>
	/// Asks for the entries around the player's own rank on each named board, Above ranks above and
	/// Below ranks below; answered by LeaderBoardUserRankings or LeaderBoardQueryFailed.
	/// </summary>
	[SolnerexJsonMessage(false)]
	public class GetUserRankingView : NetworkMessageEvent
	{
		[JsonName("above")]
		public int Above;

		[JsonName("below")]
		public int Below;

		[JsonName("boardNames")]
		public List<string> BoardNames;
	}
}
