/*
 * Authenticates a WargSession with a game token and device ID and turns the reply into an
 * ErrorInfo that callers read through Status after execution. A success stores the authentication
 * result on the session. Each failure kind maps to its own error code.
 */
using System;
using System.Collections;
using cardinal.login.messages.incoming;
using cardinal.login.messages.outgoing;
using cardinal.src.login.authentication;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.wargServer;
using solnerex.core.wargServer.authentication;
using solnerex.core.account.messages;
using hydra.enums;

namespace cardinal.src.foyer.commands {
	public class CommandLineAuth : Command, solnerex.core.commands.IFailable {
		private readonly WargSession session;
		private readonly string token;
		private readonly string deviceID;
		/// <summary>
		/// Null until execute runs. It is also left unset if the reply matches none of the types
		/// checked below.
		/// </summary>
		private ErrorInfo status;

		public CommandLineAuth(WargSession session, string token, string deviceID) {
			this.session = session;
			this.token = token;
			this.deviceID = deviceID;
		}

		public ErrorInfo Status() {
			return status;
		}

		protected override IEnumerator execute() {
			// Sends the request and waits for one reply, running its steps inside this command.
			var auth = new WriteAndRead(session, new AuthenticateHydraGameToken(token, deviceID));
			foreach (var step in auth) {
				yield return step;
			}
			// A transport failure gets a fixed code and keeps the exception.
			if (auth.Status().Failed) {
				status = new ErrorInfo() {Code = 1400030, Exception = auth.Status().Exception};
				yield break;
			}
			if (auth.Response is AuthenticationSuccessful) {
				status = ErrorInfo.NONE;
				// Storing the result on the session is what marks it as authenticated.
				session.Authentication = new AuthenticationResult((AuthenticationSuccessful) auth.Response);
				yield break;
			}
			if (auth.Response is BeamError) {
				var err = (BeamError) auth.Response;
				// A 401 maps to a fixed code; any other HTTP status is passed to the helper, which
				// builds the code from it.
				if (err.HttpStatus == 401) {
					status = (ErrorInfo)1499999;
				} else {
					status = (ErrorInfo)AuthenticationErrorCodes.Get_BEAM_AUTH_HTTP_ERROR(err.HttpStatus);
				}
				yield break;
			}
			if (auth.Response is AuthenticationFailed) {
				var failed = (AuthenticationFailed)auth.Response;
				// Rejected credentials and server-side errors, below, each use their own helper.
				status = (ErrorInfo)AuthenticationErrorCodes.Get_BEAM_AUTH_FAILED(failed);
				yield break;
			} 
			if (auth.Response is AuthenticationError) {
				var error = (AuthenticationError) auth.Response;
				status = (ErrorInfo)AuthenticationErrorCodes.Get_HYDRA_AUTH_SERVER_ERROR(error);
				yield break;
			}
		}

	}
}
