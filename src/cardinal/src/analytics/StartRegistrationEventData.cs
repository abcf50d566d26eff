namespace cardinal.src.analytics
{
	/// <summary>
	/// The registration form was opened; the activator names what opened it.
	/// </summary>
	public class StartRegistrationEventData : BaseAnalyticsEventData
	{
		[JsonFx.Json.JsonName("activator")]
		public string Activator;

		public StartRegistrationEventData(string activator)
		{
			Activator = activator;
		}
	}
}
