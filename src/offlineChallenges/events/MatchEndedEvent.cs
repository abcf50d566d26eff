namespace offlineChallenges.events
{
    /// <summary>
    /// Fires when a match has ended.
    /// </summary>
    public class MatchEndedEvent : OfflineChallenges.Event
    {
        /// <summary>
        /// Complex events fire only on this event, and only if their condition holds at that
        /// moment.
        /// </summary>
        public MatchEndedEvent()
        {
           
        }
    }
}
