/*
 * Carries the number of tickets granted as an immutable reward record.
 */
namespace cardinal.src.rewards
{
	public class TicketsGranted : RewardGranted
	{
		public readonly int Amount;

		public TicketsGranted(int amount)
		{
			Amount = amount;
		}
	}
}
