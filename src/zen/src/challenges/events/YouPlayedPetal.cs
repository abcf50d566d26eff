/*
 * Immutable play report; numberOfPetals indexes the eight-slot per-type arrays in the complex
 * events, so it must lie in 0 to 7.
 */
using offlineChallenges;

namespace zen.src.challenges.events
{
	public class YouPlayedPetal : OfflineChallenges.Event
	{
		public readonly int numberOfPetals;
		public readonly int numberOfGuardians;
		public readonly bool firstOnFlower;

		public YouPlayedPetal (int numberOfPetals, int numberOfGuardians, bool firstOnFlower)
		{
			this.numberOfPetals = numberOfPetals;
			this.numberOfGuardians = numberOfGuardians;
			this.firstOnFlower = firstOnFlower;
		}
	}
}
