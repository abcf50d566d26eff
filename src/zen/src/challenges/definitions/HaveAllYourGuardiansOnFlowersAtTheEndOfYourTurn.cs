/*
 * Scores one point on a TurnEnded event for the player's own turn when no guardians remain in
 * hand; every other event scores zero.
 */
using System.Runtime.CompilerServices;
using offlineChallenges;
using zen.src.challenges.events;

namespace zen.src.challenges.definitions
{
	class HaveAllYourGuardiansOnFlowersAtTheEndOfYourTurn : ChallengeDefinition
	{
		public HaveAllYourGuardiansOnFlowersAtTheEndOfYourTurn (int id, int amount) : base(id, amount)
		{
		}

		protected override int scoreEvent (OfflineChallenges.Event evt)
		{
			TurnEnded endedEvt = evt as TurnEnded;
			// An opponent's turn end scores 0 even when withGuardiansInHand is 0.
			if (endedEvt != null && endedEvt.yourTurn && endedEvt.withGuardiansInHand == 0) {
				return 1;
			}
			return 0;
		}

		public override string Name {
			get {
				return "challenge.HaveAllYourGuardiansOnFlowersAtTheEndOfYourTurn";
			}
		}

		public override string Icon {
			get {
				return "ChallengeIcons/ChallengeGuardiansPartial";
			}
		}
    }
}
