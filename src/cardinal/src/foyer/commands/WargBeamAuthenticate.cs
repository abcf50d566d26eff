/*
 * Authenticates a session with a username, password and device ID by running one WriteAndRead
 * exchange and mapping its outcome to an ErrorInfo status. A transport failure gives code 1400031
 * with the exception attached. A success sets ErrorInfo.NONE and stores an AuthenticationResult on
 * the session. BeamError, AuthenticationFailed and AuthenticationError responses map to codes from
 * AuthenticationErrorCodes or to fixed codes.
 */
using cardinal.login.messages.outgoing;
using cardinal.login.messages.incoming;
using System.Collections;
using UnityEngine;
using solnerex.core.commands;
using solnerex.core.wargServer;
using solnerex.core;
using solnerex.core.account.messages;
using solnerex.core.wargServer.authentication;
using cardinal.src.login.authentication;

namespace cardinal.src.foyer.commands
{
	public class WargBeamAuthenticate : Command, IFailable
	{
		readonly WargSession session;

		readonly string username;
		readonly string password;
		readonly string deviceID;

		/// <summary>
		/// Holds the field's default until execute assigns it; Status() simply returns it.
		/// </summary>
		ErrorInfo status;

		public WargBeamAuthenticate(WargSession session, string username, string password, string deviceID)
		{
			this.session = session;

			this.username = username;
			this.password = password;
			this.deviceID = deviceID;
		}

		public ErrorInfo Status()
		{
			return status;
		}

		/// <summary>
		/// True if the server gave us a response that says the credentials weren't valid.
		/// </summary>
		public bool CredentialsFailed;

		protected override IEnumerator execute()
		{
			// No timeout is passed, so WriteAndRead keeps its default of -1 and waits for the
			// server without a limit.
			WriteAndRead auth = new WriteAndRead(session, new AuthenticateWithUsernamePassword(username, password, deviceID));

			yield return CommandUtil.Execute(auth);

			if(auth.Status().Failed)
			{
				status = new ErrorInfo
				{
					Code = 1400031, 
					Exception = auth.Status().Exception
				};
			}
			else if(auth.Response is AuthenticationSuccessful)
			{
				status = ErrorInfo.NONE;
				session.Authentication = new AuthenticationResult((AuthenticationSuccessful)auth.Response);
			}
			else if(auth.Response is BeamError)
			{
				BeamError response = (BeamError)auth.Response;

				// HTTP 401 counts as rejected credentials and also sets CredentialsFailed. Any
				// other HTTP status gets a status-specific code instead.
				if(response.HttpStatus == 401)
				{
					status = (ErrorInfo)1499999;
					CredentialsFailed = true;
				}
				else
				{
					status = (ErrorInfo)AuthenticationErrorCodes.Get_BEAM_AUTH_HTTP_ERROR(response.HttpStatus);
				}
			}
			else if(auth.Response is AuthenticationFailed)
			{
				AuthenticationFailed response = (AuthenticationFailed)auth.Response;

				status = (ErrorInfo)AuthenticationErrorCodes.Get_BEAM_AUTH_FAILED(response);
			}
			else if(auth.Response is AuthenticationError)
			{
				AuthenticationError response = (AuthenticationError)auth.Response;

				status = (ErrorInfo)AuthenticationErrorCodes.Get_HYDRA_AUTH_SERVER_ERROR(response);
			}
			else
			{
				// Any response type not matched above gets the fixed code 1400020.
				status = (ErrorInfo)1400020;
			}
		}
	}
}
