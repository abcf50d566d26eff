/*
 * Event raised with the color whose last supply lantern was taken.
 */
using offlineChallenges;
using zen.enums;

namespace zen.src.challenges.events
{
	public class LastBankLanternTaken : OfflineChallenges.Event
	{
		public readonly Colors Color;

		public LastBankLanternTaken(Colors color) => Color = color;
	}
}
