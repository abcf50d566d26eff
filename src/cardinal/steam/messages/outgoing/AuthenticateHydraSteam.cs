/*
 * Outgoing JSON message that AuthenticateSteam writes to the session; its single steamCredentials
 * field nests the encrypted ticket and the Steam ID.
 */
using JsonFx.Json;
using solnerex.core;
using core.data.JSON;
using solnerex.core.data.JSON;

namespace cardinal.steam.messages.outgoing
{
	//============================================================================
	[SolnerexJsonMessage]
	public class AuthenticateHydraSteam
	{
		//============================================================================
		[JsonName("steamCredentials")]
		public SteamCredentials SteamCredentials;

		//============================================================================
		public AuthenticateHydraSteam(SteamCredentials steamCredentials)
		{
			this.SteamCredentials = steamCredentials;
		}
	}
}
