namespace solnerex.core.hockeyapp
{
    /// <summary>
	/// Error reporting type.
	/// </summary>
    public enum ErrorReportingType
    {
        All,
        /// <summary>
        /// Sends only exceptions to HockeyApp, skipping other logged errors.
        /// </summary>
        Exceptions,
        /// <summary>
        /// Sends nothing.
        /// </summary>
        None
    };
}
