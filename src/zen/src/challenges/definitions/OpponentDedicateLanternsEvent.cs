using offlineChallenges;
using zen.enums;

namespace zen.src.challenges.definitions
{
	/// <summary>
	/// An opponent made a dedication of the given type.
	/// </summary>
	public class OpponentDedicateLanternsEvent : OfflineChallenges.Event
	{
		public readonly DedicationTypes DedicationType;

		public OpponentDedicateLanternsEvent(DedicationTypes DedicationType)
		{
			this.DedicationType = DedicationType;
		}
	}
}
