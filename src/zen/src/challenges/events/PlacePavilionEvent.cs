/*
 * Data-free marker event, and PlacePavilion scores 1 per instance.
 */
using offlineChallenges;

namespace zen.src.challenges.events
{
    class PlacePavilionEvent : OfflineChallenges.Event
    {
        public PlacePavilionEvent()
        {
        }
    }
}
