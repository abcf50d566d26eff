/*
 * Command that authenticates with Steam credentials over a WargSession without blocking the frame
 * loop: a worker thread sends the request and reads the reply, while the coroutine polls each
 * frame until that thread ends and then copies the results out. The worker writes only to a
 * private State object, which the command reads only after the thread has exited. A success reply
 * yields an Authentication, a no-token reply leaves Authentication null with no error, and any
 * other reply or an exception becomes an error code in Status.
 */
using System.Collections;
using System.Threading;
using UnityEngine;
using solnerex.core;
using solnerex.core.account.messages;
using solnerex.core.wargServer;
using solnerex.core.commands;
using cardinal.login.messages.incoming;
using cardinal.steam.messages.incoming;
using cardinal.steam.messages.outgoing;
using cardinal.src.foyer.commands;
using cardinal.src.login.authentication;

namespace cardinal.steam.commands
{
	//============================================================================
	public class AuthenticateSteam : Command, IAuthCommand, solnerex.core.commands.IFailable
	{
		//============================================================================
		class State
		{
			//============================================================================
			public AuthenticationSuccessful Authentication;
			/// <summary>
			/// The thread uses these copies and never touches the command's own fields.
			/// </summary>
			public readonly WargSession Session;
			public readonly SteamCredentials SteamCredentials;
			/// <summary>
			/// Stays NONE unless the reply is a beam error or an unknown type, or an exception is
			/// thrown.
			/// </summary>
			public ErrorInfo Status = ErrorInfo.NONE;

			//============================================================================
			public State(WargSession session, SteamCredentials steamCredentials)
			{
				Session = session;
				SteamCredentials = steamCredentials;
			}
		}

		//============================================================================
		readonly WargSession session;
		readonly SteamCredentials steamCredentials;
		ErrorInfo status = ErrorInfo.NONE;

		//============================================================================
		public AuthenticateSteam(WargSession session, SteamCredentials steamCredentials)
		{
			this.session = session;
			this.steamCredentials = steamCredentials;
		}

		//============================================================================
		public ErrorInfo Status()									{ return status; }

		//============================================================================
		public AuthenticationSuccessful Authentication { get; private set; }

		//============================================================================
		protected override IEnumerator execute()
		{
			// The State is handed to the thread as its start argument, not through a shared field.
			var thread = new Thread(async);
			var state = new State(session, steamCredentials);

			thread.Start(state);
			// Yields one frame per check, so frames keep running while the blocking Read waits; no
			// timeout applies.
			while(thread.IsAlive)
				yield return null;

			// Copied only after the thread has ended, so these are the worker's final values.
			status = state.Status;
			Authentication = state.Authentication;
		}

		//============================================================================
		static void async(object obj)
		{
			var state = (State)obj;
			try
			{
				state.Session.Write(new AuthenticateHydraSteam(state.SteamCredentials));
				var response = state.Session.Read();
				if(response is AuthenticationSuccessful)
				{
					state.Authentication = (AuthenticationSuccessful)response;
				}
				else if(response is NoTokenForSteam)
				{
					// No token is not an error: Status stays NONE and Authentication stays null,
					// so callers must check both.
					state.Authentication = null;
				}
				else if(response is BeamError)
				{
					var error = (BeamError)response;
					// The error code depends on the reply's HTTP status.
					state.Status = new ErrorInfo { Code = AuthenticationErrorCodes.Get_AUTH_STEAM_BEAM_ERROR(error.HttpStatus) };
				}
				else
				{
					// Any other reply type gets this fixed code, the same one used for exceptions
					// below.
					state.Status = new ErrorInfo { Code = 1400120 };
				}
			}
			catch(System.Exception ex)
			{
				// Catching here keeps exceptions from escaping the worker thread; the exception
				// travels back inside Status.
				state.Status = new ErrorInfo { Code = 1400120, Exception = ex };
			}
		}

		//============================================================================
		bool solnerex.core.commands.IFailable.Completed { get { return base.Completed; } }

	}
}
