using solnerex.core;
using core.data.JSON;
using solnerex.core.data.JSON;
using solnerex.core.account;

namespace cardinal.steam.messages.incoming
{
	//============================================================================
	[SolnerexJsonMessageAttribute]
	public class NoTokenForSteam : NetworkMessageEvent
	{
	}
}
