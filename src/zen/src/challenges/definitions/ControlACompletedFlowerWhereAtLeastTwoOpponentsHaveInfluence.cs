/*
 * Scores one point for each FlowerCompleted event where the player controlled the flower and at
 * least two opponents had influence; other events score zero.
 */
using System.Runtime.CompilerServices;
using offlineChallenges;
using zen.src.challenges.events;

namespace zen.src.challenges.definitions
{
	public class ControlACompletedFlowerWhereAtLeastTwoOpponentsHaveInfluence : ChallengeDefinition
	{
		public ControlACompletedFlowerWhereAtLeastTwoOpponentsHaveInfluence (int id, int amount) : base(id, amount)
		{
		}

		protected override int scoreEvent (OfflineChallenges.Event evt)
		{
			FlowerCompleted completedEvent = evt as FlowerCompleted;
			// Unlike the completion variant, this does not check who completed the flower, but it
			// uses the same icon string.
			if (completedEvent != null && completedEvent.youControlled && completedEvent.opponentsWithInfluence >= 2) {
				return 1;
			}
			return 0;
		}

		public override string Name {
			get {
				return "challenge.ControlACompletedFlowerWhereAtLeastTwoOpponentsHaveInfluence";
			}
		}

		public override string Icon {
			get {
				return "ChallengeIcons/ChallengeComplete2Opp";
			}
		}
	}
}
