/*
 * Scores one point for each FlowerCompleted event that the player completed on a flower with the
 * configured petal count, and zero otherwise.
 */
using offlineChallenges;
using zen.src.challenges.events;

namespace zen.src.challenges.definitions
{
	public class CompleteFlowers : ChallengeDefinition
	{
		private int numberOfPetals;

		public CompleteFlowers (int id, int numberOfPetals, int amount) : base(id, amount)
		{
			this.numberOfPetals = numberOfPetals;
		}

		protected override int scoreEvent (OfflineChallenges.Event evt)
		{
			FlowerCompleted completedEvent = evt as FlowerCompleted;
			if (completedEvent != null && completedEvent.youCompleted && completedEvent.numberOfPetals == numberOfPetals) {
				return 1;
			}
			return 0;
		}

		public override string Name {
			get {
				// The petal count is appended to both strings, so 5 gives
				// challenge.completeflowers.5 and ChallengeIcons/ChallengeFlower5.
				return "challenge.completeflowers." + numberOfPetals;
			}
		}

		public override string Icon {
			get {
				return "ChallengeIcons/ChallengeFlower"+numberOfPetals;
			}
		}
	}
}
