/*
 * Carries how many petals remained in hand when a redraw began; its field is not readonly.
 */
using offlineChallenges;

namespace zen.src.challenges.events
{
	public class RedrawStarted : OfflineChallenges.Event
	{
		public int petalsLeftInHand;

		public RedrawStarted (int petalsLeftInHand)
		{
			this.petalsLeftInHand = petalsLeftInHand;
		}
	}
}
