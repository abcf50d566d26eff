using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using solnerex.core.wargServer.authentication;

namespace solnerex.core.wargServer
{
	/// <summary>
	/// A WargSession read on a worker thread: the messages it reads wait in a queue until the main
	/// thread takes them with TryTake. Reading ends when the socket closes.
	/// </summary>
	public sealed class AsyncWargSession
	{
		public AsyncWargSession(WargSession session)
		{
			if (session == null) throw new ArgumentNullException("session");
			this.session = session;
			readThread = new Thread(readFromSession);
			readThread.IsBackground = true;
			readThread.Start();
		}

		public AuthenticationResult Authentication
		{
			get { return session.Authentication; }
			set { session.Authentication = value; }
		}

		public ReadOnlyDictionary<string, string> Options { get { return session.Options; } }

		public ReadOnlyCollection<string> ValidAuthTypes { get { return session.ValidAuthTypes; } }

		public string Version { get { return session.Version; } }

		public bool Active { get { return session.Active; } }

		public int LatencyAverage { get { return session.LatencyAverage; } }

		public WargSession.DisconnectReasons DisconnectReason { get { return session.DisconnectReason; } }

		public System.Net.Sockets.SocketError SocketError { get { return session.SocketError; } }

		public WargTime ServerTimeAtSessionStart { get { return session.ServerTimeAtSessionStart; } }

		public WargTime ServerTimeNow()
		{
			return session.ServerTimeNow();
		}

		public void Write(object message)
		{
			session.Write(message);
		}

		public bool SendPing()
		{
			return session.SendPing();
		}

		public void Close(WargSession.DisconnectReasons reason = WargSession.DisconnectReasons.Logout,
						System.Net.Sockets.SocketError socketError = System.Net.Sockets.SocketError.Disconnecting)
		{
			session.Close(reason, socketError);
		}

		/// <summary>
		/// The oldest message read and not yet taken, if any.
		/// </summary>
		public bool TryTake(out object message)
		{
			lock (readQueue)
			{
				if (readQueue.Count > 0)
				{
					message = readQueue.Dequeue();
					return true;
				}
			}
			message = null;
			return false;
		}

		private void readFromSession()
		{
			try
			{
				while (session.Active)
				{
					var message = session.Read();
					if (message != null)
					{
						lock (readQueue) readQueue.Enqueue(message);
					}
				}
			}
			catch (Exception e)
			{
				// The socket closes itself on a read error; a closed socket throws here too.
				if (session.Active) UnityEngine.Debug.LogException(e);
			}
		}


		private readonly WargSession session;
		private readonly Thread readThread;
		private readonly Queue<object> readQueue = new Queue<object>();
	}
}
