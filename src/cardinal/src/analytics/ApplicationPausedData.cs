namespace cardinal.src.analytics
{
	/// <summary>
	/// The application was paused; the event carries no data of its own.
	/// </summary>
	public class ApplicationPausedData : BaseAnalyticsEventData
	{
	}
}
