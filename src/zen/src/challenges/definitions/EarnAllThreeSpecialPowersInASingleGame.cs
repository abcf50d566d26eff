/*
 * Scores one point on a GameFinished event that reports three or more special powers; other events
 * score zero.
 */
using System.Runtime.CompilerServices;
using offlineChallenges;
using zen.src.challenges.events;

namespace zen.src.challenges.definitions
{
	public class EarnAllThreeSpecialPowersInASingleGame : ChallengeDefinition
	{
		public EarnAllThreeSpecialPowersInASingleGame (int id, int amount) : base(id, amount)
		{
		}

		protected override int scoreEvent (OfflineChallenges.Event evt)
		{
			GameFinished finishedEvt = evt as GameFinished;
			// youWon is not read, so a lost game with specialPowerCount 3 still scores.
			if (finishedEvt != null && finishedEvt.specialPowerCount >= 3) {
				return 1;
			}
			return 0;
		}

		public override string Name {
			get {
				return "challenge.EarnAllThreeSpecialPowersInASingleGame";
			}
		}

		public override string Icon {
			get {
				return "ChallengeIcons/ChallengeSpecialCollage";
			}
		}
	}
}
