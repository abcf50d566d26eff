/*
 * A JSON-marked outgoing message type that declares no fields.
 */
using core.data.JSON;
using solnerex;

namespace hydra.adventure.messages.outgoing
{
	[SolnerexJsonMessage]
	public class RequestChaosArenaStatus
	{
	}
}
