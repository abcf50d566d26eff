/*
 * Event listing the dedication types offered at one moment;
 * HaveXOptionsForMakingADedicationAtTheSameTime counts its Offers.
 */
using offlineChallenges;
using zen.enums;

namespace zen.src.challenges.events
{
	public class DedicationOptionsEvent : OfflineChallenges.Event
	{
		public readonly DedicationTypes[] Offers;

		public DedicationOptionsEvent(DedicationTypes[] offers) => this.Offers = offers;
	}
}
