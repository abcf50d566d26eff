using System;
using System.Collections.Generic;
using solnerex.core.data.providers;
using solnerex.core.wargServer;
using UnityEngine;

namespace solnerex.core.session
{
	/// <summary>
	/// The game server session of the running program. Initialize hands it an authenticated
	/// WargSession; from then on each frame the messages read from the server are dispatched to
	/// the listeners added for their type or a type they derive from, a ping keeps the latency average current, and a closed
	/// connection ends the session with Disconnected.
	/// </summary>
	public class SessionProvider : DataProvider, ISessionWriter
	{
		/// <summary>
		/// Dispatched when Initialize has made a session current.
		/// </summary>
		public sealed class Connected
		{
		}

		/// <summary>
		/// Dispatched when the current session has ended, by Logout or by the connection closing.
		/// </summary>
		public sealed class Disconnected
		{
			public Disconnected(WargSession.DisconnectReasons reason, System.Net.Sockets.SocketError socketError)
			{
				Reason = reason;
				SocketError = socketError;
			}

			public readonly WargSession.DisconnectReasons Reason;
			public readonly System.Net.Sockets.SocketError SocketError;
		}

		private const float PING_INTERVAL = 5f;

		private readonly Dictionary<Type, List<Delegate>> listeners = new Dictionary<Type, List<Delegate>>();
		private readonly Queue<object> offlineMessages = new Queue<object>();
		private float nextPingTime;

		public AsyncWargSession Session { get; private set; }

		public static SessionProvider Find()
		{
			return Get<SessionProvider>();
		}

		/// <summary>
		/// Makes session the current one (ending any earlier one) and dispatches Connected.
		/// </summary>
		public void Initialize(WargSession session)
		{
			Terminate();
			Session = new AsyncWargSession(session);
			nextPingTime = Time.realtimeSinceStartup + PING_INTERVAL;
			Initialized = true;
			dispatch(new Connected());
		}

		public void Write(object message)
		{
			if (Session == null || !Session.Active)
			{
				Debug.LogWarningFormat("Not connected; {0} not sent.", message == null ? "null" : message.GetType().Name);
				return;
			}
			Session.Write(message);
		}

		/// <summary>
		/// Sends a message that is only a name, with no value.
		/// </summary>
		public void WriteSimpleMessage(string name)
		{
			var message = new Dictionary<string, object>();
			message.Add("name", name);
			message.Add("value", null);
			Write(message);
		}

		public void AddListener<T>(Action<T> listener)
		{
			List<Delegate> list;
			if (!listeners.TryGetValue(typeof(T), out list))
			{
				list = new List<Delegate>();
				listeners.Add(typeof(T), list);
			}
			list.Add(listener);
		}

		public void RemoveListener<T>(Action<T> listener)
		{
			List<Delegate> list;
			if (listeners.TryGetValue(typeof(T), out list)) list.Remove(listener);
		}

		/// <summary>
		/// A listener that only needs to know that a T arrived, not the message itself.
		/// </summary>
		public void AddListener<T>(Action listener)
		{
			List<Delegate> list;
			if (!listeners.TryGetValue(typeof(T), out list))
			{
				list = new List<Delegate>();
				listeners.Add(typeof(T), list);
			}
			list.Add(listener);
		}

		public void RemoveListener<T>(Action listener)
		{
			List<Delegate> list;
			if (listeners.TryGetValue(typeof(T), out list)) list.Remove(listener);
		}

		/// <summary>
		/// Hands a message made on this device (offline play) to the listeners as if the server had
		/// sent it: at once when immediately is true, else with the next frame's messages.
		/// </summary>
		public void DispatchOfflineMessage(object message, bool immediately)
		{
			if (immediately) dispatch(message);
			else offlineMessages.Enqueue(message);
		}

		/// <summary>
		/// Ends the current session, if any, and dispatches Disconnected with the reason Logout.
		/// </summary>
		public void Logout()
		{
			Terminate();
		}

		public void Terminate()
		{
			if (Session == null) return;
			Session.Close(WargSession.DisconnectReasons.Logout);
			end();
		}

		protected void Update()
		{
			while (offlineMessages.Count > 0) dispatch(offlineMessages.Dequeue());
			if (Session == null) return;

			object message;
			while (Session != null && Session.TryTake(out message)) dispatch(message);

			if (Session != null && !Session.Active) end();
			else if (Session != null && Time.realtimeSinceStartup >= nextPingTime)
			{
				Session.SendPing();
				nextPingTime = Time.realtimeSinceStartup + PING_INTERVAL;
			}
		}

		protected void OnDestroy()
		{
			if (Session != null) Session.Close(WargSession.DisconnectReasons.Logout);
		}

		private void end()
		{
			var disconnected = new Disconnected(Session.DisconnectReason, Session.SocketError);
			Session = null;
			Initialized = false;
			dispatch(disconnected);
		}

		/// <summary>
		/// Calls the listeners of the message's own type, then those of each type it derives from;
		/// a listener may add or remove listeners.
		/// </summary>
		private void dispatch(object message)
		{
			if (message == null) return;
			for (var type = message.GetType(); type != null; type = type.BaseType)
			{
				List<Delegate> list;
				if (!listeners.TryGetValue(type, out list)) continue;
				foreach (var listener in list.ToArray())
				{
					var plain = listener as Action;
					if (plain != null) plain();
					else listener.DynamicInvoke(message);
				}
			}
		}
	}
}
