/*
 * Scores one point for each FlowerCompleted event where the player did the completing and at least
 * two opponents had influence; every other event scores zero. Name and Icon return fixed strings.
 */
using System.Runtime.CompilerServices;
using offlineChallenges;
using zen.src.challenges.events;

namespace zen.src.challenges.definitions
{
	public class CompleteAFlowerWhereAtLeastTwoOpponentsHaveInfluence : ChallengeDefinition
	{
		public CompleteAFlowerWhereAtLeastTwoOpponentsHaveInfluence (int id, int amount) : base(id, amount)
		{
		}

		protected override int scoreEvent (OfflineChallenges.Event evt)
		{
			FlowerCompleted completedEvent = evt as FlowerCompleted;
			// Only youCompleted is tested here; youControlled is not consulted.
			if (completedEvent != null && completedEvent.opponentsWithInfluence >= 2 && completedEvent.youCompleted) {
				return 1;
			}
			return 0;
		}

		public override string Name {
			get {
				return "challenge.CompleteAFlowerWhereAtLeastTwoOpponentsHaveInfluence";
			}
		}

		public override string Icon {
			get {
				return "ChallengeIcons/ChallengeComplete2Opp";
			}
		}
	}
}
