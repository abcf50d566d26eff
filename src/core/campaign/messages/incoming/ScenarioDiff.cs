using core.data.JSON;
using JsonFx.Json;
using solnerex.core.progression;

namespace core.campaign.messages.incoming
{
	/// <summary>
	/// Scenarios the server has changed or added since the last list, such as a node whose
	/// requirements were met by a match or a seen movie.
	/// </summary>
	[SolnerexJsonMessage(false)]
	public class ScenarioDiff : NetworkMessageEvent
	{
		[JsonName("scenarios")]
		public SerializableScenario[] Scenarios;
	}
}
