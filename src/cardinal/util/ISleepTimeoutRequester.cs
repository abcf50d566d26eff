namespace cardinal.util
{
    /// <summary>
    /// Something that may ask the SleepTimeoutMonitor to keep the screen awake.
    /// </summary>
    public interface ISleepTimeoutRequester
    {
    }
}
