/*
 * Sends a device-ID authentication request over a WargSession and reports the outcome to a
 * coroutine caller without blocking the frame. execute starts a worker thread that does the
 * blocking Write and Read, polls until that thread ends, then copies the results from the shared
 * State into Status and Authentication.
 */
using System.Collections;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.wargServer;
using System.Threading;
using cardinal.src.login.commands;
using UnityEngine;

using System;
using System.Net.Sockets;
using solnerex.core.account.messages;
using cardinal.login.messages.incoming;
using cardinal.login.messages.outgoing;

namespace cardinal.src.foyer.commands
{
	public class AuthenticateDevice : Command, IAuthCommand, IFailable
	{
		private readonly WargSession session;
		private readonly string deviceID;
		private ErrorInfo status = ErrorInfo.NONE;

		/// <summary>
		/// Holds everything the worker thread reads and writes, so the thread never touches the
		/// command's own fields; those are set on the main thread only after the thread has ended.
		/// </summary>
		private class State
		{
			public AuthenticationSuccessful Authentication;
			public readonly WargSession Session;
			public readonly string DeviceID;
			public ErrorInfo Status = ErrorInfo.NONE;

			public State(WargSession session, string deviceID)
			{
				Session = session;
				DeviceID = deviceID;
			}
		}

		public AuthenticateDevice(WargSession session, string deviceID)
		{
			this.session = session;
			this.deviceID = deviceID;
		}

		public ErrorInfo Status()
		{
			return status;
		}

		public AuthenticationSuccessful Authentication { get; private set; }

		protected override global::System.Collections.IEnumerator execute()
		{
			var thread = new Thread(@async);
			var state = new State(session, deviceID);
			thread.Start(state);
			while (thread.IsAlive)
			{
				yield return null;
			}
			status = state.Status;
			Authentication = state.Authentication;
		}

		private static void @async(object obj)
		{
			var stateObj = (State)obj;
			try
			{
				stateObj.Session.Write(new AuthenticateHydraDeviceID(stateObj.DeviceID));

				object response = stateObj.Session.Read();

				if (response is AuthenticationSuccessful)
				{
					stateObj.Authentication = (AuthenticationSuccessful)response;
				}
				else if (response is NoTokenForDeviceID)
				{
					// A missing token is not a failure: Status stays NONE and Authentication is
					// null, which is how callers tell this case apart from success.
					stateObj.Authentication = null;
				}
				else
				{
					// Any other reply maps to the same error code as an exception does below; only
					// the exception case also keeps the exception.
					stateObj.Status = new ErrorInfo { Code = 1400050 };
				}
			}
			catch (Exception e)
			{
				stateObj.Status = new ErrorInfo { Code = 1400050, Exception = e };
			}
		}

		bool IFailable.Completed { get { return base.Completed; } }
	}
}
