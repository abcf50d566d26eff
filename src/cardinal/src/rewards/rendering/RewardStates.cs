/*
 * Reward rendering states, listed from INIT to Destroyed.
 */
namespace cardinal.src.rewards.rendering
{
	public enum RewardStates
	{
		INIT,
		Dropping,
		Dropped,
		Clickable,
		Opening,
		Opened,
		Clearing,
		Cleared,
		Destroyed
	}
}
