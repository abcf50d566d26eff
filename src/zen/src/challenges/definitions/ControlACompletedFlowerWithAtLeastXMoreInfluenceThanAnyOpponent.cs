/*
 * Scores one point for each FlowerCompleted event that the player controlled with an
 * influenceDifference of at least the configured value. The same value supplies the Name and Icon
 * suffixes.
 */
using System.Runtime.CompilerServices;
using offlineChallenges;
using zen.src.challenges.events;

namespace zen.src.challenges.definitions
{
	public class ControlACompletedFlowerWithAtLeastXMoreInfluenceThanAnyOpponent : ChallengeDefinition
	{
		private int influenceDifference;

		public ControlACompletedFlowerWithAtLeastXMoreInfluenceThanAnyOpponent (int id, int influenceDifference, int amount) : base(id, amount)
		{
			this.influenceDifference = influenceDifference;
		}

		protected override int scoreEvent (OfflineChallenges.Event evt)
		{
			FlowerCompleted completedEvent = evt as FlowerCompleted;
			// With a configured difference of 2, an event reporting 2 or 3 scores and one
			// reporting 1 does not.
			if (completedEvent != null && completedEvent.youControlled && completedEvent.influenceDifference >= influenceDifference) {
				return 1;
			}
			return 0;
		}

		public override string Name {
			get {
				return "challenge.ControlACompletedFlowerWithAtLeastXMoreInfluenceThanAnyOpponent." + influenceDifference;
			}
		}

		public override string Icon {
			get {
				// A difference of 2 gives ChallengeIcons/ChallengeControlPlus2.
				return "ChallengeIcons/ChallengeControlPlus" + influenceDifference;
			}
		}
    }
}
