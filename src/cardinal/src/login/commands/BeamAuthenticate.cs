namespace cardinal.src.login.commands {

	using System;
	using System.Collections;
	using solnerex.core;
	using solnerex.core.commands;
	using solnerex.core.wargServer;
	using solnerex.core.wargServer.authentication;
	using solnerex.core.wargServer.authentication.digest;
	using cardinal.login.authentication;
	using cardinal.src.login.authentication;
	using cardinal.src.foyer.commands;

	/// <summary>
	/// BeamAuthenticate allows an already-Dravaza-authenticated user to re-authenticate with Hydra.
	/// BeamAuthenticate is the BeamToken-based authentication route. If the ICredentials
	/// instance implements IBeamCredentials, BeamAuthenticate uses those credentials to directly
	/// authenticate with Hydra. If the ICredentials instance only implements IDigestCredentials, 
	/// BeamAuthenticate first obtains a Hydra auth token and then authenticates with
	/// the username and password from the ICredentials instance.
	/// 
	///	NOTE: This command does not perform any validation of the username and password provided, nor
	/// does it actually update the WargSession's ICredentials instance with those provided here. 
	/// </summary>
	public class BeamAuthenticate : Command {

		/// <summary>
		/// The AuthType option, which must exist in the WargSession for BeamAuthentication to begin.
		/// </summary>
		public const string AuthType = "Hydra";

		private readonly WargSession session;					// The Server session for which to get a BeamToken
		private readonly ICredentials credentials;				// The ICredentials used for BeamToken-retrieval.
		private readonly string deviceID;						// The device requesting the beam.

		/// <summary>
		/// Constructs a new instance of BeamAuthenticate.
		/// </summary>
		public BeamAuthenticate(WargSession session, ICredentials credentials, string deviceID) {

			if(session == null) {
				throw new ArgumentNullException("session");
			}
			if (credentials == null) {
				throw new ArgumentNullException("credentials");
			}

			// Fails at construction rather than during execute when the session does not allow
			// Hydra authentication.
			if(!session.ValidAuthTypes.Contains(AuthType)) {
				throw new InvalidOperationException("Hydra is not in ValidAuthTypes");
			}

			this.session = session;
			this.credentials = credentials;
			this.deviceID = deviceID;
		}

		/// <summary>
		/// Returns true if the login was successful.
		/// </summary>
		public bool Success {
			get {
				// Error is only assigned on failure paths; left unassigned it is the default
				// ErrorInfo, code 0, a success.
				return this.Error.Succeeded;
			}
		}

		/// <summary>
		/// Returns any error that occurred.
		/// </summary>
		public ErrorInfo Error { get; private set; }

		/// <summary>
		/// Returns true if the credentials were definitively rejected by Hydra. This indicates that
		/// the user could not login because their credentials were wrong.
		/// </summary>
		public bool CredentialsFailed { get; private set; }


		/// <summary>
		/// Executes the Command.
		/// </summary>
		protected override IEnumerator execute() {

			IBeamCredentials beamCredentials = this.credentials as IBeamCredentials;

			// If the credentials are BeamCredentials, we can just directly use those to authenticate.
			// If they are not BeamCredentials, we instead need to first make a server call to get some.
			
			if(beamCredentials != null) {
				// Passes the original ICredentials rather than the cast, so AuthenticateBeamToken
				// sees the same object the session check was made against.
				AuthenticateBeamToken cmd = new AuthenticateBeamToken(this.session, this.credentials, this.deviceID);
				yield return CommandUtil.Execute(cmd);

				if(!cmd.Success) {
					if(cmd.Exception != null) {
						// A thrown exception takes precedence over any error recorded on the
						// session's Authentication object.
						Error = new ErrorInfo(){ Code = 1400020, Exception = cmd.Exception};
					} else if(this.session.Authentication.Error != null){
						Error = (ErrorInfo)AuthenticationErrorCodes.Get_HYDRA_AUTH_SERVER_ERROR(this.session.Authentication.Error);
					} else {
						Error = (ErrorInfo)AuthenticationErrorCodes.Get_BEAM_AUTH_FAILED(this.session.Authentication.Failure);
					}
				}
				
			} else {
				
				// Throws InvalidCastException when the credentials implement neither
				// IBeamCredentials nor IDigestCredentials.
				IDigestCredentials dcred = (IDigestCredentials) this.credentials;
				// This local is assigned but not read again in this branch.
				beamCredentials = new BeamAccessTokenCredentials {
					Username = dcred.Username
				};

				GetHydraAuthToken cmd = new GetHydraAuthToken(this.session);

				yield return CommandUtil.Execute(cmd);

				// Stops before the username and password are sent when no Hydra auth token could
				// be obtained.
				if(!cmd.Success) {
					Error = cmd.Error;
					yield break;
				}

				var beamAuth = new cardinal.src.foyer.commands.WargBeamAuthenticate (session, dcred.Username, dcred.Password, deviceID);
				yield return CommandUtil.Execute (beamAuth);

				if(beamAuth.Status().Failed)
				{
					// CredentialsFailed is only set on this path; the beam-token path never marks
					// credentials as rejected.
					CredentialsFailed = beamAuth.CredentialsFailed;
					Error = beamAuth.Status();
				}
			}
		}

	}

}
