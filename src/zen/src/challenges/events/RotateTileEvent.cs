/*
 * Data-free marker event that counts as one lake-tile rotation in both rotation challenges.
 */
using offlineChallenges;

namespace zen.src.challenges.events
{
    class RotateTileEvent : OfflineChallenges.Event
    {
        public RotateTileEvent()
        {
        }
    }
}
