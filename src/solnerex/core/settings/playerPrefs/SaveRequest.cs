namespace solnerex.core.settings.playerPrefs
{
    /// <summary>
    /// Save result that always reports completed and successful, with no pending work.
    /// </summary>
    public class SaveRequest : ISaveSettingRequest
    {
        public SaveRequest()
        {
        }

        public bool Completed { get { return true; } }
        public bool Success { get { return true; } }
    }
}
