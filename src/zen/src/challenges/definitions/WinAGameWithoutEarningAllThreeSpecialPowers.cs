/*
 * Scores one point on a won GameFinished event with fewer than three special powers; losses and
 * other events score zero.
 */
using System.Runtime.CompilerServices;
using offlineChallenges;
using zen.src.challenges.events;

namespace zen.src.challenges.definitions
{
	public class WinAGameWithoutEarningAllThreeSpecialPowers : ChallengeDefinition
	{
		public WinAGameWithoutEarningAllThreeSpecialPowers (int id, int amount) : base(id, amount)
		{
		}

		protected override int scoreEvent (OfflineChallenges.Event evt)
		{
			GameFinished finishedEvt = evt as GameFinished;
			// Counts of 0, 1 or 2 all qualify, so this also scores whenever the no-powers variant
			// does.
			if (finishedEvt != null && finishedEvt.youWon && finishedEvt.specialPowerCount < 3) {
				return 1;
			}
			return 0;
		}

		public override string Name {
			get {
				return "challenge.WinAGameWithoutEarningAllThreeSpecialPowers";
			}
		}

		public override string Icon {
			get {
				return "ChallengeIcons/ChallengeSpecialX";
			}
		}
    }
}
