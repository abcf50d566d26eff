using UnityEngine;

namespace offlineChallenges.events
{
    /// <summary>
    /// Fires when something has occurred with some condition multiple times in 
    /// one match.
    /// </summary>
    public class NEventsInOneGameEvent<T> : OfflineChallenges.ComplexEvent
        where T : OfflineChallenges.Event
    {
        /// <summary>
        /// Serialized so that the remaining count survives a save and reload within the same match.
        /// </summary>
        [SerializeField]
        private int numberLeft;

        public NEventsInOneGameEvent(int id, int number) : base(id)
        {
            this.numberLeft = number;
        }

        public override void Process(OfflineChallenges.Event evt)
        {
            // Counts are not capped, so numberLeft can go below zero; any value of zero or less
            // qualifies.
            if (evt is T)
                --numberLeft;
            // Fires on every MatchEndedEvent once the count is reached, since nothing resets
            // numberLeft afterwards.
            if (numberLeft <= 0 && evt is MatchEndedEvent)
                this.Fire();
        }
    }
}
