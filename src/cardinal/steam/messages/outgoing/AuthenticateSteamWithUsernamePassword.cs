/*
 * Builds the outgoing message that ExistingSteamAuthenticate sends through WriteAndRead to sign in
 * with a username and password along with Steam credentials. Its three public fields are written
 * under the JSON names "username", "password" and "steamCredentials", and the constructor fills
 * each one from the matching argument.
 */
using JsonFx.Json;
using solnerex.core;
using core.data.JSON;
using solnerex.core.data.JSON;
using solnerex.core.account.messages;

namespace cardinal.steam.messages.outgoing
{
	//============================================================================
	[SolnerexJsonMessage]
	public class AuthenticateSteamWithUsernamePassword : NetworkMessageEvent
	{
		//============================================================================
		[JsonName("username")]
		public string Username;

		//============================================================================
		[JsonName("password")]
		public string Password;

		//============================================================================
		[JsonName("steamCredentials")]
		public SteamCredentials SteamCredentials;

		//============================================================================
		public AuthenticateSteamWithUsernamePassword(string username, string password, SteamCredentials steamCredentials)
		{
			// The username and password travel in plain fields of this message, alongside the
			// platform credentials, so the existing account can be linked.
			Username = username;
			Password = password;
			// The credentials are stored exactly as passed in, with no null check.
			this.SteamCredentials = steamCredentials;
		}
	}
}
