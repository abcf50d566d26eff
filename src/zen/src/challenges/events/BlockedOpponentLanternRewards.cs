/*
 * Event giving how many opponents a tile play kept from gaining a lantern.
 */
using offlineChallenges;

namespace zen.src.challenges.events
{
	public class BlockedOpponentLanternRewards : OfflineChallenges.Event
	{
		public readonly int Number;

		public BlockedOpponentLanternRewards(int number) => this.Number = number;
	}
}
