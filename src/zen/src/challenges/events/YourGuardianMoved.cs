/*
 * Immutable guardian-move report; toFlower is compared with a completed flower's petal count, so
 * it uses the same numbering.
 */
using offlineChallenges;

namespace zen.src.challenges.events
{
	public class YourGuardianMoved : OfflineChallenges.Event
	{
		public readonly int numberOfGuardians;
		public readonly bool fromFlower;
		public readonly int toFlower;
		
		public YourGuardianMoved(int numberOfGuardians, bool fromFlower, int toFlower)
		{
			this.numberOfGuardians = numberOfGuardians;
			this.fromFlower = fromFlower;
			this.toFlower = toFlower;
		}
	}
}
