using core.data.JSON;
using JsonFx.Json;
using solnerex.core.progression;

namespace core.campaign.messages.incoming
{
	/// <summary>
	/// The server's answer to GetScenarios: every scenario of the account, listed flat; a scenario
	/// names its children by ID.
	/// </summary>
	[SolnerexJsonMessage(false)]
	public class ScenariosRequested : NetworkMessageEvent
	{
		[JsonName("scenarios")]
		public SerializableScenario[] Scenarios;
	}
}
