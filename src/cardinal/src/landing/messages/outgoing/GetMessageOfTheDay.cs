using core.data.JSON;

namespace cardinal.src.landing.messages.outgoing
{
	/// <summary>
	/// Empty request; the server answers with MessageOfTheDay.
	/// </summary>
	[SolnerexJsonMessage(false)]
	public class GetMessageOfTheDay
	{
	}
}
