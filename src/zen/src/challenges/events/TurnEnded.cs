/*
 * Immutable turn-end report. Any instance resets the turn-scoped complex events, while yourTurn
 * matters only to the guardians-in-hand challenge.
 */
using offlineChallenges;

namespace zen.src.challenges.events
{
	public class TurnEnded : OfflineChallenges.Event
	{
		public readonly bool yourTurn;
		public readonly int withGuardiansInHand;

		public TurnEnded (bool yourTurn, int withGuardiansInHand)
		{
			this.yourTurn = yourTurn;
			this.withGuardiansInHand = withGuardiansInHand;
		}
	}
}
