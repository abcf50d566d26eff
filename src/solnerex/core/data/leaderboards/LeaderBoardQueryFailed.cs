using core.data.JSON;
using JsonFx.Json;

namespace solnerex.core.data.leaderboards
{
	/// <summary>
	/// The server could not answer a leaderboard query.
	/// </summary>
	[SolnerexJsonMessage(false)]
	public class LeaderBoardQueryFailed : NetworkMessageEvent
	{
		[JsonName("reason")]
		public string Reason;
	}
}
