/*
 * Carries the honor from one favor-to-honor conversion. EarnXHonorInASingleGameUsingFavorToHonor
 * sums it per match, and EarnHonorUsingFavorToHonor ignores it.
 */
using offlineChallenges;

namespace zen.src.challenges.events
{
    public class FavorToHonorEvent : OfflineChallenges.Event
    {
        public readonly int HonorCount;

        public FavorToHonorEvent(int honorCount)
        {
            HonorCount = honorCount;
        }
    }
}
