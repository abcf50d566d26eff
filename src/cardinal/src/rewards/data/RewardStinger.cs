/*
 * Abstract base whose constructor is protected, so only subclasses can be created.
 */
namespace cardinal.src.rewards.data
{
    public abstract class RewardStinger
    {
        protected RewardStinger()
        {
        }
    }
}
