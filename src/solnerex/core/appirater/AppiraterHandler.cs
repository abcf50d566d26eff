using solnerex.core.settings.playerPrefs.definitions;

namespace solnerex.core.appirater
{
    /// <summary>
    /// The rate-the-app prompt: its texts, and the count of significant events that decides when it
    /// is due.
    /// </summary>
    public static class AppiraterHandler
    {
        public static string Title { get; private set; }
        public static string Message { get; private set; }
        public static string RateButton { get; private set; }
        public static string RemindButton { get; private set; }
        public static string CancelButton { get; private set; }

        public static void SetupAppiraterText(string title, string message, string rateButton, string remindButton, string cancelButton)
        {
            Title = title;
            Message = message;
            RateButton = rateButton;
            RemindButton = remindButton;
            CancelButton = cancelButton;
        }

        /// <summary>
        /// One more significant event: the stored count goes up by one and is saved.
        /// </summary>
        public static void UpdateSignificantEventCount(IntPrefDefinition count)
        {
            count.Set(count.Get().Get() + 1);
        }
    }
}
