/*
 * Data-free marker event, and MakeTwoDedicationsInTheSameTurn resets its per-turn dedication count
 * on each one.
 */
using offlineChallenges;

namespace zen.src.challenges.events
{
    public class TurnStartedEvent : OfflineChallenges.Event
    {
        public TurnStartedEvent()
        {
        }
    }
}
