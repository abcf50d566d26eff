/*
 * Event carrying a count of favor tokens received, stored in the read-only Number field.
 */
using offlineChallenges;
using zen.enums;


namespace zen.src.challenges.definitions
{
	public class ReceiveFavorTokensEvent : OfflineChallenges.Event
	{
		public readonly int Number;

		public ReceiveFavorTokensEvent(int number) => this.Number = number;
	}
}
