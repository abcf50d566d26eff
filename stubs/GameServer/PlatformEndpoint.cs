// The platform's stand-in (--platform), on its own loopback port: a JSON POST to .../create makes
// an account of its username (the e-mail), password and screen name (409 when that username is
// taken), and the game server's account of that username, named by the screen name, with a screen
// name id of its own; a POST of username and password answers a token (403 with an error body when
// the password is empty, or not the one a made account keeps; a name it did not make signs in with
// any); a JSON POST to .../changePassword with the token and the old password sets the new one
// (403 when the old one is not the account's); a GET of .../recoverPassword?username= answers 200
// for a made account (it sends no mail), 404 otherwise. A websocket answers Authenticate with
// Authenticated (ServerError for a token it did not hand out), GetProfile with the account's
// invitations, and CreateInvitation with the InvitationEntry it keeps; a close is answered and the
// connection ended. Other messages get ServerError. In memory only.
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
		private readonly ConcurrentDictionary<string, JsonObject> created = new ConcurrentDictionary<string, JsonObject>();
		private readonly ConcurrentDictionary<string, List<JsonObject>> invitations = new ConcurrentDictionary<string, List<JsonObject>>();
		private readonly ServerState state;
		private readonly bool log;

		/// <summary>On the given port, or a free one for 0.</summary>
		public PlatformEndpoint(ServerState state, int port)
		{
			this.state = state;
			log = state.Log;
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
				string path = context.Request.Url.AbsolutePath;
				JsonObject account;
				if (path.EndsWith("/create"))
				{
					var made = JsonNode.Parse(body).AsObject();
					string email = (string)made["username"] ?? "";
					bool fresh = created.TryAdd(email, made);
					// The game server's account of this username (as it keys one signed in by name) takes the screen name.
					if (fresh) state.ForCredential("user:" + email, (string)made["ScreenName"], null).ScreenNameID = (1000 + created.Count).ToString();
					context.Response.StatusCode = fresh ? 200 : 409;
					byte[] reply = Encoding.UTF8.GetBytes(fresh ? "{}" : "Username taken.");
					context.Response.OutputStream.Write(reply, 0, reply.Length);
					context.Response.Close();
					return;
				}
				if (path.EndsWith("/recoverPassword"))
				{
					context.Response.StatusCode = created.ContainsKey(context.Request.QueryString["username"] ?? "") ? 200 : 404;
					context.Response.Close();
					return;
				}
				JsonObject answer;
				if (path.EndsWith("/changePassword"))
				{
					var change = JsonNode.Parse(body);
					string username;
					usernamesByToken.TryGetValue((string)change["token"]?["token"] ?? "", out username);
					if (username != null && created.TryGetValue(username, out account) && (string)account["password"] == (string)change["old_password"])
					{
						account["password"] = (string)change["new_password"];
						answer = new JsonObject();
					}
					else answer = refuse(context);
				}
				else
				{
					var form = System.Web.HttpUtility.ParseQueryString(body);
					string username = form["username"], password = form["password"];
					if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password) || (created.TryGetValue(username, out account) && (string)account["password"] != password))
						answer = refuse(context);
					else
					{
						string token = Guid.NewGuid().ToString("N");
						usernamesByToken[token] = username;
						answer = new JsonObject { ["token"] = token, ["username"] = username, ["account_id"] = accountOf(username) };
					}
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
					// The server ends the connection after the closing handshake; the client waits for that.
					socket.Dispose();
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

		/// <summary>403, with the error body a refused sign-in reads.</summary>
		private static JsonObject refuse(HttpListenerContext context)
		{
			context.Response.StatusCode = 403;
			return new JsonObject { ["code"] = 403, ["text"] = "Wrong username or password." };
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
