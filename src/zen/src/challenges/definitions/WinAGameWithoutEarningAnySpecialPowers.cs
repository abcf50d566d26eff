/*
 * Scores one point on a won GameFinished event whose specialPowerCount is exactly zero, and zero
 * for every other event.
 */
using System.Runtime.CompilerServices;
using offlineChallenges;
using zen.src.challenges.events;

namespace zen.src.challenges.definitions
{
	public class WinAGameWithoutEarningAnySpecialPowers : ChallengeDefinition
	{
		public WinAGameWithoutEarningAnySpecialPowers (int id, int amount) : base(id, amount)
		{
		}

		protected override int scoreEvent (OfflineChallenges.Event evt)
		{
			GameFinished finishedEvt = evt as GameFinished;
			// A win with 1 special power scores 0 here but scores 1 for the fewer-than-three
			// variant.
			if (finishedEvt != null && finishedEvt.youWon && finishedEvt.specialPowerCount == 0) {
				return 1;
			}
			return 0;
		}

		public override string Name {
			get {
				return "challenge.WinAGameWithoutEarningAnySpecialPowers";
			}
		}

		public override string Icon {
			get {
				return "ChallengeIcons/ChallengeSpecialX";
			}
		}
    }
}
