using core.data.JSON;
using solnerex.core.eventTriggers.clientActions;
using JsonFx.Json;

namespace solnerex.core.eventTriggers.messages.incoming
{
	/// <summary>
	/// Represents the subclass of the ClientActionEvent.
	/// </summary>
	[SolnerexJsonMessage(false)]
	public class RunClientAction : GameMessage
	{
		public RunClientAction () {
		}
		
		/// <summary>
		/// The action the client runs when this message arrives.
		/// </summary>
		[JsonName("clientAction")]
		public ClientAction ClientAction;
	}
}
