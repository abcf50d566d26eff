/*
 * Scores one point when the end-of-game count of incomplete flowers the player controlled reaches
 * the configured number, and zero for any other event.
 */
using System.Runtime.CompilerServices;
using offlineChallenges;
using zen.src.challenges.events;

namespace zen.src.challenges.definitions
{
	public class ControlXOrMoreIncompleteFlowersAtTheEndOfAGame : ChallengeDefinition
	{
		private int numberOfFlowers;

		public ControlXOrMoreIncompleteFlowersAtTheEndOfAGame (int id, int numberOfFlowers, int amount) : base(id, amount)
		{
			this.numberOfFlowers = numberOfFlowers;
		}

		protected override int scoreEvent (OfflineChallenges.Event evt)
		{
			YouControlledIncompleteFlowersAtEndOfGame flowerEvt = evt as YouControlledIncompleteFlowersAtEndOfGame;
			// With numberOfFlowers 2, reports of 2 or 3 score 1 and a report of 1 scores 0.
			if (flowerEvt != null && flowerEvt.number >= numberOfFlowers) {
				return 1;
			}
			return 0;
		}

		public override string Name {
			get {
				return "challenge.ControlXOrMoreIncompleteFlowersAtTheEndOfAGame." + numberOfFlowers;
			}
		}

		public override string Icon {
			get {
				// A value of 2 gives ChallengeIcons/ChallengeControl2Partial.
				return "ChallengeIcons/ChallengeControl"+numberOfFlowers+"Partial";
			}
		}
    }
}
