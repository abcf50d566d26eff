// The game server's stand-in: one client connection. Reads frames, answers a ping frame with a
// pong frame, reads JSON envelopes {"name":…,"value":…} (a MessageBundleMessage is taken apart and
// its answers go back as one bundle) and writes the answers that Answers gives. Answers are
// compressed when the request was, or when the stand-in was started with --compress.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;

namespace GameServer
{
	public sealed class ClientConnection
	{
		private readonly TcpClient client;
		private readonly ServerState state;
		private readonly Answers answers;
		private readonly string who;
		private Stream stream;
		private uint nextRequestID;

		public ClientConnection(TcpClient client, ServerState state)
		{
			this.client = client;
			this.state = state;
			answers = new Answers(state, reply => send(reply, state.CompressReplies));
			who = client.Client.RemoteEndPoint.ToString();
		}

		public void Run()
		{
			log(who + " connected");
			try
			{
				stream = client.GetStream();
				Frame frame;
				while ((frame = Frame.Read(stream)) != null)
				{
					handle(frame);
				}
			}
			catch (IOException) {}
			catch (SocketException) {}
			catch (ObjectDisposedException) {}
			finally
			{
				client.Close();
				log(who + " closed");
			}
		}

		private void handle(Frame frame)
		{
			if (frame.Has(Frame.PingPong))
			{
				sendPong();
				return;
			}
			if (frame.Has(Frame.Protobuf))
			{
				log(who + " protobuf frame left unanswered");
				return;
			}

			JsonObject envelope = null;
			try
			{
				envelope = JsonNode.Parse(Encoding.UTF8.GetString(frame.PlainBody())) as JsonObject;
			}
			catch (Exception e)
			{
				log(who + " unreadable frame: " + e.Message);
			}
			if (envelope == null) return;

			string name = Answers.Text(envelope["name"]);
			bool compress = state.CompressReplies || frame.Has(Frame.Compressed);
			if (name == "Ping")
			{
				sendPong();
			}
			else if (name == "MessageBundleMessage")
			{
				var replies = new List<JsonObject>();
				var messages = (envelope["value"] as JsonObject)?["messages"] as JsonArray;
				if (messages != null)
				{
					foreach (var message in messages)
					{
						var inner = message as JsonObject;
						if (inner != null) replies.AddRange(answer(Answers.Text(inner["name"]), inner["value"]));
					}
				}
				if (replies.Count > 0)
				{
					var list = new JsonArray();
					foreach (var reply in replies) list.Add(reply);
					send(Answers.Envelope("MessageBundleMessage", new JsonObject { ["messages"] = list }), compress);
				}
			}
			else
			{
				foreach (var reply in answer(name, envelope["value"])) send(reply, compress);
			}
		}

		private List<JsonObject> answer(string name, JsonNode value)
		{
			log(who + " <- " + name);
			var replies = answers.Answer(name, value);
			if (replies.Count == 0) log(who + "    (no answer)");
			return replies;
		}

		private void log(string line)
		{
			if (state.Log) Console.WriteLine(line);
		}

		private void sendPong()
		{
			var pong = Answers.Envelope("Pong", new JsonObject { ["timestamp"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() });
			lock (this) Frame.Write(stream, nextRequestID++, Frame.PingPong, Encoding.UTF8.GetBytes(pong.ToJsonString()));
		}

		private void send(JsonObject envelope, bool compress)
		{
			log(who + " -> " + Answers.Text(envelope["name"]) + (compress ? " (compressed)" : ""));
			var body = Encoding.UTF8.GetBytes(envelope.ToJsonString());
			if (compress) body = Frame.Deflate(body);
			// Another connection's thread may deliver a message here (a private chat) while this one answers.
			lock (this) Frame.Write(stream, nextRequestID++, compress ? Frame.Compressed : 0, body);
		}
	}
}
