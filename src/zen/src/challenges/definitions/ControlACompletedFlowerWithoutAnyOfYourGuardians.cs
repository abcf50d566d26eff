/*
 * Scores one point for each FlowerCompleted event that the player controlled while yourGuardians
 * was zero, and zero for anything else. Name and Icon return fixed strings.
 */
using System.Runtime.CompilerServices;
using offlineChallenges;
using zen.src.challenges.events;

namespace zen.src.challenges.definitions
{
	public class ControlACompletedFlowerWithoutAnyOfYourGuardians : ChallengeDefinition
	{
		public ControlACompletedFlowerWithoutAnyOfYourGuardians (int id, int amount) : base(id, amount)
		{
		}

		protected override int scoreEvent (OfflineChallenges.Event evt)
		{
			FlowerCompleted completedEvent = evt as FlowerCompleted;
			// Exactly zero is required; yourGuardians of 1 or more scores nothing.
			if (completedEvent != null && completedEvent.youControlled && completedEvent.yourGuardians == 0) {
				return 1;
			}
			return 0;
		}

		public override string Name {
			get {
				return "challenge.ControlACompletedFlowerWithoutAnyOfYourGuardians";
			}
		}


		public override string Icon {
			get {
				return "ChallengeIcons/ChallengeControlXGuardians";
			}
		}
    }
}
