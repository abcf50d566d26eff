// The platform's stand-in (--platform), on its own loopback port: a POST of username and password
// answers a token (401 with an error body when the password is empty); a JSON POST to .../create
// makes an account of its username (409 when that username is taken); a websocket answers
// Authenticate with Authenticated (ServerError for a token it did not hand out), GetProfile with
// the account's invitations, and CreateInvitation with the InvitationEntry it keeps. Other
// messages get ServerError. In memory only.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;

namespace GameServer
{
	public sealed class PlatformEndpoint
	{
		private readonly HttpListener listener = new HttpListener();
		private readonly ConcurrentDictionary<string, string> usernamesByToken = new ConcurrentDictionary<string, string>();
		private readonly ConcurrentDictionary<string, bool> created = new ConcurrentDictionary<string, bool>();
		private readonly ConcurrentDictionary<string, List<JsonObject>> invitations = new ConcurrentDictionary<string, List<JsonObject>>();
		private readonly bool log;

		/// <summary>On the given port, or a free one for 0.</summary>
		public PlatformEndpoint(bool log, int port)
		{
			this.log = log;
			Port = port;
			if (port == 0)
			{
				var probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				Port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
		}

		public int Port { get; private set; }

		public void Start()
		{
			listener.Start();
			new Thread(() => { while (true) { var context = listener.GetContext(); Task.Run(() => serve(context)); } }) { IsBackground = true }.Start();
		}

		private static string accountOf(string username)
		{
			return "p-" + username;
		}

		private async Task serve(HttpListenerContext context)
		{
			if (!context.Request.IsWebSocketRequest)
			{
				string body = new StreamReader(context.Request.InputStream).ReadToEnd();
				if (context.Request.Url.AbsolutePath.EndsWith("/create"))
				{
					bool made = created.TryAdd((string)JsonNode.Parse(body)["username"] ?? "", true);
					context.Response.StatusCode = made ? 200 : 409;
					byte[] reply = Encoding.UTF8.GetBytes(made ? "{}" : "Username taken.");
					context.Response.OutputStream.Write(reply, 0, reply.Length);
					context.Response.Close();
					return;
				}
				var form = System.Web.HttpUtility.ParseQueryString(body);
				string username = form["username"];
				JsonObject answer;
				if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(form["password"]))
				{
					context.Response.StatusCode = 401;
					answer = new JsonObject { ["code"] = 401, ["text"] = "Wrong username or password." };
				}
				else
				{
					string token = Guid.NewGuid().ToString("N");
					usernamesByToken[token] = username;
					answer = new JsonObject { ["token"] = token, ["username"] = username, ["account_id"] = accountOf(username) };
				}
				byte[] bytes = Encoding.UTF8.GetBytes(answer.ToJsonString());
				context.Response.OutputStream.Write(bytes, 0, bytes.Length);
				context.Response.Close();
				return;
			}

			WebSocket socket = (await context.AcceptWebSocketAsync(null)).WebSocket;
			string self = null;
			var buffer = new byte[8192];
			var text = new MemoryStream();
			while (socket.State == WebSocketState.Open)
			{
				WebSocketReceiveResult result = await socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
				if (result.MessageType == WebSocketMessageType.Close)
				{
					await socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None);
					break;
				}
				text.Write(buffer, 0, result.Count);
				if (!result.EndOfMessage) continue;
				var message = JsonNode.Parse(Encoding.UTF8.GetString(text.ToArray())).AsObject();
				text.SetLength(0);
				if (log) Console.WriteLine("platform: " + message.ToJsonString());
				string type = (string)message["type"];
				JsonObject reply;
				string username;
				if (type == "Authenticate")
				{
					if (usernamesByToken.TryGetValue((string)message["token"] ?? "", out username))
					{
						self = username;
						reply = new JsonObject { ["type"] = "Authenticated" };
					}
					else reply = error("Unknown token.");
				}
				else if (self == null) reply = error("Not authenticated.");
				else if (type == "GetProfile")
				{
					var entries = new JsonArray();
					lock (invitations) foreach (var entry in invitationsOf(self)) entries.Add(entry.DeepClone());
					reply = new JsonObject { ["type"] = "Profile", ["friends"] = new JsonArray(), ["invitations"] = entries, ["blocked"] = new JsonArray(), ["max_roster_limit"] = 100 };
				}
				else if (type == "CreateInvitation")
				{
					string to = (string)message["username"];
					reply = new JsonObject { ["type"] = "InvitationEntry", ["from"] = accountOf(self), ["from_username"] = self, ["to"] = accountOf(to), ["to_username"] = to };
					lock (invitations) invitationsOf(self).Add((JsonObject)reply.DeepClone());
				}
				else reply = error("Unsupported message " + type + ".");
				byte[] bytes = Encoding.UTF8.GetBytes(reply.ToJsonString());
				await socket.SendAsync(new ArraySegment<byte>(bytes), WebSocketMessageType.Text, true, CancellationToken.None);
			}
		}

		private List<JsonObject> invitationsOf(string username)
		{
			return invitations.GetOrAdd(username, _ => new List<JsonObject>());
		}

		private static JsonObject error(string text)
		{
			return new JsonObject { ["type"] = "ServerError", ["message"] = text };
		}
	}
}
