namespace offlineChallenges.events
{
    /// <summary>
    /// Fires to keep the progress made this turn and save it.
    /// </summary>
    public class SaveProgressEvent : OfflineChallenges.Event
    {
        public SaveProgressEvent()
        {
           
        }
    }
}
