/*
 * Runs a connector's blocking connect, then an authenticator, each on its own background thread,
 * and exposes progress as a volatile state a caller can poll. StartConnect is allowed only from
 * INITIAL and StartAuthenticating only from AUTHENTICATE, so a refused login can be retried with
 * new credentials on the same session. An exception on a worker is stored in Exception, closes the
 * session if there is one, and leaves the state FAILED.
 */
using System;
using System.Threading;
using solnerex.core.wargServer.authentication;

namespace solnerex.core.wargServer.connectors
{
	/// <summary>
	/// Connects and authenticates on a worker thread; the caller polls CurrentState each frame.
	/// CONNECTING ends in AUTHENTICATE (a session was granted) or FAILED; AUTHENTICATING ends in
	/// RUNNING (accepted), AUTHENTICATE (refused, see Session.Authentication) or FAILED.
	/// </summary>
	public sealed class AsyncConnection
	{
		public enum State
		{
			INITIAL = 0,
			CONNECTING,
			AUTHENTICATE,
			AUTHENTICATING,
			RUNNING,
			FAILED
		}

		public AsyncConnection(IWargConnector connector)
		{
			if (connector == null) throw new ArgumentNullException("connector");
			this.connector = connector;
		}

		public State CurrentState { get { return currentState; } }

		public WargSession Session { get; private set; }

		public Exception Exception { get; private set; }

		public void StartConnect()
		{
			// The new state is set before the worker starts, so a second call made right away
			// throws instead of starting a second thread.
			if (currentState != State.INITIAL) throw new InvalidOperationException("StartConnect already called.");
			currentState = State.CONNECTING;
			start(() =>
			{
				Session = connector.Connect();
				currentState = Session != null ? State.AUTHENTICATE : State.FAILED;
			});
		}

		public void StartAuthenticating(IWargAuthenticator authenticator, ICredentials credentials)
		{
			if (currentState != State.AUTHENTICATE) throw new InvalidOperationException("Not connected or already authenticating.");
			currentState = State.AUTHENTICATING;
			start(() =>
			{
				currentState = authenticator.Authenticate(Session, credentials) ? State.RUNNING : State.AUTHENTICATE;
			});
		}

		private void start(Action work)
		{
			var thread = new Thread(() =>
			{
				try
				{
					work();
				}
				catch (Exception e)
				{
					Exception = e;
					if (Session != null) Session.Close(WargSession.DisconnectReasons.Error);
					currentState = State.FAILED;
				}
			});
			thread.IsBackground = true;
			thread.Start();
		}


		private readonly IWargConnector connector;
		/// <summary>
		/// Volatile because the worker threads write it while the caller reads it.
		/// </summary>
		private volatile State currentState;
	}
}
