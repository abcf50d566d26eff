/*
 * Immutable event naming the special power type the player earned, which EarnTheXSpecialPower
 * matches against.
 */
using offlineChallenges;
using zen.enums;

namespace zen.src.challenges.events
{
	public class SpecialPowerEarned : OfflineChallenges.Event
	{
		public readonly SpecialPowerTypes type;

		public SpecialPowerEarned (SpecialPowerTypes type)
		{
			this.type = type;
		}
	}
}
