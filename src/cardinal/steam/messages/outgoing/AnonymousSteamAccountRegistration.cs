/*
 * Outgoing JSON message whose only payload is a SteamCredentials value, written under the
 * steamCredentials key with the ticket and Steam ID nested inside it.
 */
using JsonFx.Json;
using solnerex.core;
using core.data.JSON;
using solnerex.core.data.JSON;

namespace cardinal.steam.messages.outgoing
{

	//============================================================================
	[SolnerexJsonMessage]
	public class AnonymousSteamAccountRegistration
	{
		//============================================================================
		[JsonName("steamCredentials")]
		public SteamCredentials SteamCredentials;

		//============================================================================
		public AnonymousSteamAccountRegistration(SteamCredentials credentials)
		{
			this.SteamCredentials = credentials;
		}
	}
}
