/*
 * Runs a client websocket on a background task. The task connects, sends Authenticate with the
 * token and client name, joins frames into whole UTF-8 messages, maps each one to a TypedMessage
 * subclass by its "type" field and queues it on the dispatcher. Every send goes through one
 * chained task under a lock, so sends reach the socket one at a time in call order. Each run
 * checks that its socket is still the current one before it changes state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using solnerex.core.platform.authentication;
using solnerex.core.platform.json;
using solnerex.core.platform.websocket.incoming;
using solnerex.core.platform.websocket.outgoing;

namespace solnerex.core.platform.websocket
{
	/// <summary>
	/// The platform's websocket. Connect opens it and sends the token; every JSON message read names
	/// its class (of websocket.incoming) under "type" and is queued on Dispatcher, whose
	/// DispatchMessages hands it to its handlers on the main thread. The end of the connection is
	/// queued as SocketDisconnected.
	/// </summary>
	public class PlatformWebSocket : IDisposable
	{
		public enum SocketState
		{
			Disconnected,
			Connecting,
			Connected,
			Authenticated
		}

		private readonly Uri server;
		private readonly string client;
		private readonly bool loggingEnabled;
		private readonly object sendLock = new object();
		private ClientWebSocket socket;
		/// <summary>
		/// This is the socket being closed on purpose. run compares against it so that the close or
		/// abort reports a clean disconnect and logs no loss.
		/// </summary>
		private ClientWebSocket closing;
		/// <summary>
		/// This is the tail of the send chain, and each send or close continues from it, so one
		/// socket never has two sends in flight.
		/// </summary>
		private Task sending = Task.CompletedTask;
		private volatile SocketState state;

		public PlatformWebSocket(string platformServer, string client, bool loggingEnabled)
		{
			server = new Uri(platformServer);
			this.client = client;
			this.loggingEnabled = loggingEnabled;
			Dispatcher = new TypedMessageDispatcher();
		}

		public TypedMessageDispatcher Dispatcher { get; private set; }

		public SocketState State { get { return state; } }

		public bool Connected {
			get { return state == SocketState.Connected || state == SocketState.Authenticated; }
		}

		/// <summary>
		/// Opens the connection unless one is open or opening.
		/// </summary>
		public void Connect(PlatformToken token)
		{
			// Only a Disconnected socket connects. Further calls while connecting or connected do
			// nothing.
			if (state != SocketState.Disconnected) return;
			state = SocketState.Connecting;
			var ws = new ClientWebSocket();
			socket = ws;
			Task.Run(() => run(ws, token));
		}

		public void Write(OutgoingWebSocketMessage msg)
		{
			send(socket, JsonHelper.Serialize(msg));
		}

		/// <summary>
		/// Closes the connection; its SocketDisconnected is clean.
		/// </summary>
		public void Disconnect()
		{
			var ws = socket;
			if (ws == null) return;
			closing = ws;
			if (ws.State == WebSocketState.Open) {
				lock (sendLock) {
					// The close is chained after pending sends, so queued messages go out before
					// the close frame.
					sending = sending.ContinueWith(_ => ws.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None)).Unwrap();
				}
			} else {
				// A socket that isn't open is aborted instead. This makes run's pending await
				// throw, and run then ends as clean because closing matches.
				ws.Abort();
			}
		}

		public void Dispose()
		{
			var ws = socket;
			closing = ws;
			// With socket cleared, the running loop leaves state alone and Write sends nothing.
			socket = null;
			if (ws != null) ws.Abort();
			Dispatcher.Dispose();
		}

		private async Task run(ClientWebSocket ws, PlatformToken token)
		{
			bool clean = false;
			try {
				await ws.ConnectAsync(server, CancellationToken.None);
				if (socket == ws) state = SocketState.Connected;
				var authenticate = new Dictionary<string, object>();
				authenticate.Add("type", "Authenticate");
				authenticate.Add("token", token.Token);
				authenticate.Add("client", client);
				send(ws, JsonHelper.Serialize(authenticate));

				var buffer = new byte[8192];
				var text = new MemoryStream();
				while (true) {
					WebSocketReceiveResult result = await ws.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
					if (result.MessageType == WebSocketMessageType.Close) {
						// A server close counts as clean if this side asked for it or the server
						// sent NormalClosure.
						clean = closing == ws || result.CloseStatus == WebSocketCloseStatus.NormalClosure;
						break;
					}
					text.Write(buffer, 0, result.Count);
					// Frames collect in text until EndOfMessage. A 20000-byte message needs at
					// least three 8192-byte reads.
					if (!result.EndOfMessage) continue;
					receive(ws, Encoding.UTF8.GetString(text.ToArray()));
					text.SetLength(0);
				}
			} catch (Exception e) {
				clean = closing == ws;
				if (!clean) Debug.LogWarningFormat("Platform socket lost: {0}", e.Message);
			}
			ws.Dispose();
			if (socket == ws) state = SocketState.Disconnected;
			queue(new SocketDisconnected(clean));
		}

		private void receive(ClientWebSocket ws, string json)
		{
			if (loggingEnabled) Debug.Log("Platform socket received: " + json);
			object name;
			Type type = null;
			var fields = JsonHelper.Deserialize<Dictionary<string, object>>(json);
			// The name is looked up in the incoming namespace, so "ChatReceived" resolves to
			// incoming.ChatReceived.
			if (fields != null && fields.TryGetValue("type", out name) && name is string)
				type = typeof(TypedMessage).Assembly.GetType(typeof(SocketDisconnected).Namespace + "." + name);
			// Unknown names, and classes that aren't TypedMessage subclasses, are logged and
			// dropped.
			if (type == null || !type.IsSubclassOf(typeof(TypedMessage))) {
				Debug.LogWarningFormat("Platform socket: message of no known type: {0}", json);
				return;
			}
			var msg = (TypedMessage)JsonHelper.Deserialize(json, type);
			if (msg is Authenticated && socket == ws) state = SocketState.Authenticated;
			queue(msg);
		}

		private void queue(TypedMessage msg)
		{
			// An ObjectDisposedException from the dispatcher, as after Dispose, is swallowed and
			// the message is dropped.
			try {
				((IMessageDispatcher)Dispatcher).QueueMessage(msg);
			} catch (ObjectDisposedException) {
			}
		}

		private void send(ClientWebSocket ws, string json)
		{
			if (ws == null) return;
			if (loggingEnabled) Debug.Log("Platform socket sends: " + json);
			var bytes = new ArraySegment<byte>(Encoding.UTF8.GetBytes(json));
			lock (sendLock) {
				sending = sending.ContinueWith(_ => ws.SendAsync(bytes, WebSocketMessageType.Text, true, CancellationToken.None)).Unwrap();
			}
		}
	}
}
