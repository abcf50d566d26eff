/*
 * Immutable end-of-game report holding a win flag, points and a special power count, which the win
 * and special-power challenges read.
 */
using offlineChallenges;

namespace zen.src.challenges.events
{
	public class GameFinished : OfflineChallenges.Event
	{
		public readonly bool youWon;
		public readonly int points;
		public readonly int specialPowerCount;

		public GameFinished (bool youWon, int points, int specialPowerCount)
		{
			this.youWon = youWon;
			this.points = points;
			this.specialPowerCount = specialPowerCount;
		}
	}
}
