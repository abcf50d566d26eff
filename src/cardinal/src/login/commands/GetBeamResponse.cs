namespace cardinal.src.login.commands {
	using System;
	using System.Collections.Generic;
	using System.Collections;
	using System.Text;
	using UnityEngine;
	using solnerex.core.commands;
	using solnerex.core;
	using solnerex.core.util;
	using solnerex.core.wargServer.authentication.digest;
	using cardinal.src.login.authentication;
	using cardinal.login.messages.incoming;


	/// <summary>
	/// GetBeamResponse gets a BeamToken from the Hydra servers with HTTP requests.
	/// </summary>
	public class GetBeamResponse : Command
	{
		/// <summary>
		/// The HydraToken required to acquire a BeamToken.
		/// </summary>
		public readonly RequestedHydraAuthToken HydraToken;

		private readonly IDigestCredentials credentials;			// The credentials with which to retrieve a token.


		/// <summary>
		/// Constructs a new instance of GetBeamResponse.
		/// </summary>
		/// <param name="hydraToken">The Hydra token.</param>
		/// <param name="credentials">Must be prepopulated with a valid Username and Password combination.</param>
		public GetBeamResponse(RequestedHydraAuthToken hydraToken, IDigestCredentials credentials)
		{
			this.HydraToken = hydraToken;
			this.credentials = credentials;
		}

		/// <summary>
		/// True when the BeamResponse has been successfully obtained from Hydra.
		/// </summary>
		public bool Success { get; private set; }

		/// <summary>
		/// If Success is false, the Error will describe the overall error that occurred while
		/// attempting to obtain a BeamResponse.
		/// </summary>
		public ErrorInfo Error { get; private set; }

		/// <summary>
		/// The BeamResponse object that was attained from Hydra.
		/// </summary>
		public BeamResponse BeamToken { get; private set; }
		

		/// <summary>
		/// Executes the command.
		/// </summary>
		protected override IEnumerator execute()
		{
			var headers = new Dictionary<string, string>();
			// The API key comes from the previously requested Hydra auth token, so this command
			// needs that token first.
			headers.Add("X-Access-API-Key", HydraToken.clientAPIKey);
			headers.Add("x-src-fp", "cardinal");
			headers.Add("Content-Type", "application/json");
			
			var body = new Dictionary<string, object>();
			body.Add ("password", credentials.Password);
			body.Add ("platform", "PC");
			// Sends only the first two characters of the locale, so a value like "en_US" becomes
			// "en"; a locale string shorter than two characters would throw.
			body.Add ("language", TextLocalization.CurrentLocale.ToString().Substring(0,2));

			// Build a login request to Hydra. 
			// Store the WWW object so that we can obtain information from it later.
			var url = HydraToken.url + "login/" + credentials.Username;
			// The body is serialized with JSON.ToJSON and UTF-8 encoded, giving the byte payload
			// that makes WWW send a POST.
			var content = Encoding.UTF8.GetBytes (JSON.ToJSON(body, false));

			WWW webrequest = new WWW (url, content, headers);

			// Wait for the request to finish.
			yield return webrequest;
			// Extra guard that keeps yielding frames until the request reports done.
			while (!webrequest.isDone)
			{
				yield return null;
			}

			// Request is done. Check for errors and report status.
			if (string.IsNullOrEmpty (webrequest.error))
			{
				// No error. Attempt to Deserialize the response to a JSON object.
				this.BeamToken = JSON.Deserialize<BeamResponse> (webrequest.text);

				// A successful HTTP reply that fails to deserialize is reported with the same code
				// as a 401.
				if (this.BeamToken != null)
				{
					this.Success = true;
					this.Error = ErrorInfo.NONE;
				}
				else
				{
					this.Error = (ErrorInfo) 1499999;
				}
			}
			else
			{
				// There was an error during the HTTP request.
				if (webrequest.bytesDownloaded == 0)
				{
					// This means the device is entirely unable to communicate with the server. 
					// That means it's likely a network problem. The error message should be exposed.
					this.Error = new ErrorInfo () { Code = 1400030, Exception = new Exception(webrequest.error) };
				}
				else
				{
					// Reached only when some bytes arrived, so the server answered and a status
					// code can be read.
					int statusCode = WWWUtil.GetStatusCode (webrequest);
						
					if(statusCode == 401)
					{
						// A 401 means Hydra rejected the username and password, and it shares the
						// generic code rather than the HTTP error mapping.
						this.Error = (ErrorInfo) 1499999;
					}
					else
					{
						// This means the device attempted to communicate with the server and an error code was returned.
						// Report that error traceback.
						this.Error = (ErrorInfo)AuthenticationErrorCodes.Get_BEAM_AUTH_HTTP_ERROR (statusCode);
					}
				}
			}
		}
	}
}
