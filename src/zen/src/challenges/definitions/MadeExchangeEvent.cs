/*
 * Event for an exchange; ExchangeALantern adds its Number to the score.
 */
using offlineChallenges;

namespace zen.src.challenges.definitions
{
	public class MadeExchangeEvent : OfflineChallenges.Event
	{
		public readonly int Number;

		public MadeExchangeEvent(int number) => this.Number = number;
	}
}
