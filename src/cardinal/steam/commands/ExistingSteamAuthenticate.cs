/*
 * Command that links Steam credentials to an existing account: it sends the username, password and
 * Steam credentials in one write-and-read exchange, then maps the reply to an error status. On
 * success it stores the authentication result on the session; an UNAUTHORIZED beam error also sets
 * CredentialsFailed so callers can tell that case apart from other failures.
 */
using System.Collections;
using UnityEngine;
using solnerex.core;
using solnerex.core.account.messages;
using solnerex.core.wargServer;
using solnerex.core.wargServer.authentication;
using solnerex.core.commands;
using cardinal.login.messages.incoming;
using cardinal.steam.messages.outgoing;
using cardinal.src.foyer.commands;
using cardinal.src.login.authentication;

namespace cardinal.steam.commands
{
	//============================================================================
	public class ExistingSteamAuthenticate : Command, solnerex.core.commands.IFailable
	{
		//============================================================================
		readonly WargSession session;
		readonly string username;
		readonly string password;
		readonly SteamCredentials steamCredentials;

		ErrorInfo status;
		/// <summary>
		/// Set only for the UNAUTHORIZED beam error; every other outcome leaves it false.
		/// </summary>
		public bool CredentialsFailed = false;

		//============================================================================
		public ExistingSteamAuthenticate(WargSession session, string username, string password, SteamCredentials steamCredentials)
		{
			this.session = session;
			this.username = username;
			this.password = password;
			this.steamCredentials = steamCredentials;
		}

		//============================================================================
		public ErrorInfo Status()									{ return status; }

		//============================================================================
		protected override IEnumerator execute()
		{
			var auth = new WriteAndRead(session, new AuthenticateSteamWithUsernamePassword(username, password, steamCredentials));
			// The exchange runs to completion before the reply is examined.
			yield return CommandUtil.Execute(auth);

			var authStatus = auth.Status();
			// A failed exchange is checked before any reply type, and its exception is kept in the
			// status.
			if(authStatus.Failed)
			{
				status = new ErrorInfo { Code = 1400131, Exception = auth.Status().Exception };
			}
			else if(auth.Response is AuthenticationSuccessful)
			{
				status = ErrorInfo.NONE;
				// Only this branch changes session.Authentication.
				session.Authentication = new AuthenticationResult((AuthenticationSuccessful)auth.Response);
			}
			else if(auth.Response is BeamError)
			{
				var error = (BeamError)auth.Response;
				// UNAUTHORIZED gets its own fixed code; any other HTTP status maps through
				// AuthenticationErrorCodes.
				if(error.HttpStatus == HachikoBeamConstants.UNAUTHORIZED)
				{
					status = (ErrorInfo)1400132;
					CredentialsFailed = true;
				}
				else
				{
					status = (ErrorInfo)AuthenticationErrorCodes.Get_AUTH_STEAM_WUP_BEAM_ERROR(error.HttpStatus);
				}
			}
			else if(auth.Response is AuthenticationFailed)
			{
				var authFailed = (AuthenticationFailed)auth.Response;
				// Failure and server-error replies each map to a code derived from the reply's
				// contents.
				status = (ErrorInfo)AuthenticationErrorCodes.Get_AUTH_STEAM_WUP_FAILED(authFailed);
			}
			else if(auth.Response is AuthenticationError)
			{
				var authErr = (AuthenticationError)auth.Response;
				status = (ErrorInfo)AuthenticationErrorCodes.Get_AUTH_STEAM_WUP_SERVER_ERROR(authErr);
			}
			else
			{
				// Any unrecognised reply type ends here with a fixed code.
				status = (ErrorInfo)1400130;
			}
		}

		//============================================================================
		bool solnerex.core.commands.IFailable.Completed { get { return base.Completed; } }

	}
}
