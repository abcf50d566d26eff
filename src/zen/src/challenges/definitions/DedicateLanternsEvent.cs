/*
 * Event data for a lantern dedication: the type of dedication made, and whether it happened at the
 * end of a turn.
 */
using offlineChallenges;
using zen.enums;

namespace zen.src.challenges.definitions
{
	public class DedicateLanternsEvent : OfflineChallenges.Event
	{
		public readonly DedicationTypes DedicationType;
		public readonly bool IsEndOfTurn;

		public DedicateLanternsEvent(DedicationTypes DedicationType, bool isEndOfTurn)
		{
			this.DedicationType = DedicationType;
			this.IsEndOfTurn = isEndOfTurn;
		}
	}
}
