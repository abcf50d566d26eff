/*
 * Scores one point for each FlowerCompleted event where the player controlled the flower and
 * opponentsGuardians is at least 1; any other event scores zero.
 */
using offlineChallenges;
using zen.src.challenges.events;

namespace zen.src.challenges.definitions
{
	public class ControlACompletedFlowerWithAtLeastOneOpponentsGuardian : ChallengeDefinition
	{
		public ControlACompletedFlowerWithAtLeastOneOpponentsGuardian (int id, int amount) : base(id, amount)
		{
		}

		protected override int scoreEvent (OfflineChallenges.Event evt)
		{
			FlowerCompleted completedEvent = evt as FlowerCompleted;
			// With youControlled true, an event with opponentsGuardians 0 scores 0, and one with 1
			// or more scores 1.
			if (completedEvent != null && completedEvent.youControlled && completedEvent.opponentsGuardians >= 1) {
				return 1;
			}
			return 0;
		}

		public override string Name {
			get {
				return "challenge.ControlACompletedFlowerWithAtLeastOneOpponentsGuardian";
			}
		}

		public override string Icon {
			get {
				return "ChallengeIcons/ChallengeControl1Opp";
			}
		}
    }
}
