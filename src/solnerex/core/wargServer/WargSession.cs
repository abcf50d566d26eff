/*
 * Wraps a connected WargSocket together with what the server granted at login: options, version,
 * accepted auth types and the server clock. Reads, writes and pings pass straight to the socket.
 * Server time is tracked as the server time given at construction plus a local stopwatch started
 * at the same moment, so ServerTimeNow needs no further round trips to the server. Close records
 * why the session ended, and only a close of a still-open socket records a reason.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Net.Sockets;
using solnerex.core.util;
using solnerex.core.wargServer.authentication;


namespace solnerex.core.wargServer
{
	public sealed class WargSession
	{
		public enum DisconnectReasons
		{
			UNKNOWN = 0,
			Error,
			Logout,
			DuplicateLogin,
			Timeout,
			DataError,
			LoggedIn,
			ClientException,
			// The names another version of the program reads these reasons by; a dropped
			// connection keeps UNKNOWN.
			LOGOUT = Logout,
			LOGIN_DUPLICATE_LOGIN = DuplicateLogin,
			ERROR = Error,
			TIMEOUT = Timeout,
			ABORT = UNKNOWN
		}

		public WargSession(WargSocket socket, GrantedSession sessionInfo, System.Collections.Generic.IList<string> validAuthTypes)
		{
			if ((socket == null) || (sessionInfo == null) || (validAuthTypes == null)) throw new System.ArgumentNullException();
			this.socket = socket;
			serverTime = sessionInfo.ServerTime;
			ServerTimeAtSessionStart = WargTime.FromMilliseconds(sessionInfo.ServerTime);
			sessionTime = Stopwatch.StartNew();
			Options = new ReadOnlyDictionary<string, string>(sessionInfo.Options);
			ValidAuthTypes = new ReadOnlyCollection<string>(validAuthTypes);
			Version = sessionInfo.Version;
			// Stays UNKNOWN when the socket closes by itself, since only Close sets another
			// reason.
			DisconnectReason = DisconnectReasons.UNKNOWN;
		}

		public DisconnectReasons DisconnectReason { get; private set; }

		/// <summary>
		/// Also true before the socket has connected, since only the Closed state counts as
		/// inactive.
		/// </summary>
		public bool Active { get { return socket.CurrentState != WargSocket.State.Closed; } }

		public int LatencyAverage { get { return socket.LatencyAverage; } }

		public System.Net.Sockets.SocketError SocketError { get { return socket.SocketError; } }

		public WargSocketLogConfiguration LogConfiguration { get { return socket.LogConfiguration; } }

		public WargTime ServerTimeAtSessionStart { get; private set; }


		public object Read()
		{
			return socket.Read();
		}

		public void Write(object message)
		{
			socket.Write(message);
		}

		public bool SendPing()
		{
			return socket.SendPing();
		}

		public void Close(DisconnectReasons reason = DisconnectReasons.Logout, System.Net.Sockets.SocketError socketError = SocketError.Disconnecting)
		{
			// A second Close, or a Close after the socket already dropped, leaves the earlier
			// reason and socket error in place.
			if (socket.CurrentState != WargSocket.State.Closed)
			{
				socket.Close(socketError);
				DisconnectReason = reason;
			}
		}


		[System.Obsolete("Subtract two WargSessionTime objects instead!")]
#pragma warning disable 612, 618
		public TimeSpan ServerToSessionTime(System.DateTime serverTime)
		{
			return WargTime.FromMilliseconds(UnixTimeUtil.ToUnixTimeMilliseconds(serverTime)) - ServerTimeAtSessionStart;
		}
#pragma warning restore 612, 618

		[System.Obsolete("Use ServerTimeAtSessionStart instead!")]
		public long ServerTime
		{
			get { return serverTime; }
		}

		public TimeSpan GetElapsedSessionTime()
		{
			return sessionTime.Elapsed;
		}

		public WargTime ServerTimeNow()
		{
			// Advances the server time captured at construction by the stopwatch's elapsed time.
			return ServerTimeAtSessionStart + sessionTime.Elapsed;
		}


		private readonly WargSocket socket;
		private readonly Stopwatch sessionTime;
		public readonly ReadOnlyDictionary<string, string> Options;
		public readonly ReadOnlyCollection<string> ValidAuthTypes;
		public readonly string Version;
		private readonly long serverTime;
		public AuthenticationResult Authentication;
	}
}
