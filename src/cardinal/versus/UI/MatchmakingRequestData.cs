/*
 * Wraps a matchmaking request State as a data component so UI subscribers can observe it.
 */
using solnerex.core.data.composition;
using solnerex.core.matchmaking;

namespace cardinal.versus.UI
{
	public class MatchmakingRequestData : DataComponent
	{
		public readonly State Request;
		public MatchmakingRequestData(State request)
			: base()
		{
			this.Request = request;
		}
	}
}
