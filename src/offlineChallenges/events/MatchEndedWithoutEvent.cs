using UnityEngine;

namespace offlineChallenges.events
{
    /// <summary>
    /// Fires when a match ends without something having occurred in it.
    /// </summary>
    public class MatchEndedWithoutEvent<T> : OfflineChallenges.ComplexEvent
        where T : OfflineChallenges.Event
    {
        /// <summary>
        /// Serialized so that an occurrence earlier in the match persists across a reload.
        /// </summary>
        [SerializeField]
        private bool failed;

        public MatchEndedWithoutEvent(int id) : base(id) { }

        public override void Process(OfflineChallenges.Event evt)
        {
            // Once set, failed stays true for this match's instance; only a new match entry starts
            // it false.
            if (evt is T)
                failed = true;
            // If T is MatchEndedEvent itself, failed is set first and this never fires.
            if (!failed && evt is MatchEndedEvent)
                this.Fire();
        }
    }
}
