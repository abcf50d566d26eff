/*
 * Marker event with no fields; its type alone signals one petal exchange.
 */
using offlineChallenges;

namespace zen.src.challenges.events
{
	public class YouExchangedPetal : OfflineChallenges.Event
	{
		public YouExchangedPetal ()
		{
		}
	}
}
