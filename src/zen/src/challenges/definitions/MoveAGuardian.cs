/*
 * Scores one point for each guardian move event whose numberOfGuardians meets the configured
 * minimum. That minimum also suffixes Name and chooses the icon.
 */
using System.Runtime.CompilerServices;
using offlineChallenges;
using zen.src.challenges.events;

namespace zen.src.challenges.definitions
{
	public class MoveAGuardian : ChallengeDefinition
	{
		private int numberOfGuardians;

		public MoveAGuardian (int id, int numberOfGuardians, int amount) : base(id, amount)
		{
			this.numberOfGuardians = numberOfGuardians;
		}

		protected override int scoreEvent (OfflineChallenges.Event evt)
		{
			YourGuardianMoved movedEvt = evt as YourGuardianMoved;
			// With numberOfGuardians 2, events reporting 2 or more score and an event reporting 1
			// does not.
			if (movedEvt != null && movedEvt.numberOfGuardians >= numberOfGuardians) {
				return 1;
			}
			return 0;
		}

		public override string Name {
			get {
				return "challenge.MoveAGuardian."+numberOfGuardians;
			}
		}

		public override string Icon {
			get {
				// Minimums of 2 or more use the elder icon, and lower ones the plain icon.
				if (numberOfGuardians >= 2) {
					return "ChallengeIcons/ChallengeGuardiansElder";
				}

				return "ChallengeIcons/ChallengeGuardians";
			}
		}
    }
}
