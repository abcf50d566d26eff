/*
 * Scores one point for each guardian move event whose fromFlower flag is set, and zero for moves
 * with it clear and for all other events.
 */
using System.Runtime.CompilerServices;
using offlineChallenges;
using zen.src.challenges.events;

namespace zen.src.challenges.definitions
{
	public class MoveAGuardianFromOneFlowerToAnother : ChallengeDefinition
	{
		public MoveAGuardianFromOneFlowerToAnother (int id, int amount) : base(id, amount)
		{
		}

		protected override int scoreEvent (OfflineChallenges.Event evt)
		{
			YourGuardianMoved movedEvt = evt as YourGuardianMoved;
			// The destination in toFlower is not examined.
			if (movedEvt != null && movedEvt.fromFlower) {
				return 1;
			}
			return 0;
		}

		public override string Name {
			get {
				return "challenge.MoveAGuardianFromOneFlowerToAnother";
			}
		}

		public override string Icon {
			get {
				return "ChallengeIcons/ChallengeGuardians";
			}
		}
	}
}
