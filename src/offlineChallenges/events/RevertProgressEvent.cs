namespace offlineChallenges.events
{
    /// <summary>
    /// Fires to discard the progress made this turn.
    /// </summary>
    public class RevertProgressEvent : OfflineChallenges.Event
    {
        /// <summary>
        /// Carries no data; FireEvent matches it by type and zeroes TurnProgress on every active
        /// challenge.
        /// </summary>
        public RevertProgressEvent()
        {
           
        }
    }
}
