/*
 * Immutable end-of-game report of how many incomplete flowers the player controlled, which is
 * compared against a threshold.
 */
using offlineChallenges;

namespace zen.src.challenges.events
{
	public class YouControlledIncompleteFlowersAtEndOfGame : OfflineChallenges.Event
	{
		public readonly int number;

		public YouControlledIncompleteFlowersAtEndOfGame (int number)
		{
			this.number = number;
		}
	}
}
