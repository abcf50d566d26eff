// The platform's stand-in (--platform), on its own loopback port: a JSON POST to .../create makes
// an account of its username (the e-mail), password and screen name (409 when that username is
// taken), and the game server's account of that username, named by the screen name, with a screen
// name id of its own; a POST of username and password answers a token (403 with an error body when
// the password is empty, or not the one a made account keeps; a name it did not make signs in with
// any); a JSON POST to .../changePassword with the token and the old password sets the new one
// (403 when the old one is not the account's); a GET of .../recoverPassword?username= answers 200
// for a made account (it sends no mail), 404 otherwise. A websocket answers Authenticate with
// Authenticated (ServerError for a token it did not hand out; it names an account by its friend
// code, or by its e-mail when the account has no screen name), GetProfile with the account's friends
// (each with whether its socket is open) and the invitations it sent and received, CreateInvitation
// (the invitee named by e-mail or by friend code, screen name + screen name id) with the
// InvitationEntry it keeps, also pushed to the invitee's socket, or for an account it does not know
// (neither made nor signed in) with a ServerError of code 404; AcceptInvitation makes the
// two friends (to each a RosterEntry of the other), DeclineInvitation drops the invitation and
// RemoveRelationship the friendship (to each an InvitationRemoval or RosterRemoval of the other); a
// close is answered and the connection ended. A socket opening or ending is pushed to the account's
// friends as its RosterEntry. A platform account's account_id is the id of the game server's account
// of that username. Other messages get ServerError (code 400). In memory only.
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
		private readonly ConcurrentDictionary<string, string> usernamesByAccount = new ConcurrentDictionary<string, string>();
		private readonly ConcurrentDictionary<string, WebSocket> sockets = new ConcurrentDictionary<string, WebSocket>();
		/// <summary>Every invitation not yet accepted or declined; the friends of each username. Under the invitations' lock.</summary>
		private readonly List<JsonObject> invitations = new List<JsonObject>();
		private readonly Dictionary<string, HashSet<string>> friends = new Dictionary<string, HashSet<string>>();
		private readonly ServerState state;
		private readonly bool log;
		/// <summary>The last screen name id handed out; each made account takes the next, from 1001.</summary>
		private int screenNameIDs = 1000;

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

		/// <summary>The id of the game server's account of that username (as it keys one signed in by name).</summary>
		private string accountOf(string username)
		{
			string id = state.ForCredential("user:" + username, username, null).AccountID.ToString();
			usernamesByAccount[id] = username;
			return id;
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
					// The game server's account of this username (as it keys one signed in by name) takes the screen
					// name, and the id its friend code ends in.
					if (fresh)
					{
						string id = Interlocked.Increment(ref screenNameIDs).ToString();
						state.ForCredential("user:" + email, (string)made["ScreenName"], null).ScreenNameID = id;
						made["friendCode"] = made["ScreenName"] + "+" + id;
					}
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
				WebSocketReceiveResult result;
				// A broken connection ends like a closed one.
				try { result = await socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None); }
				catch (WebSocketException) { break; }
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
						sockets[self] = socket;
						reply = new JsonObject { ["type"] = "Authenticated" };
						tellFriends(self);
					}
					else reply = error("Unknown token.", 401);
				}
				else if (self == null) reply = error("Not authenticated.", 401);
				else if (type == "GetProfile")
				{
					var entries = new JsonArray();
					var roster = new JsonArray();
					lock (invitations)
					{
						foreach (var entry in invitations)
							if ((string)entry["from"] == accountOf(self) || (string)entry["to"] == accountOf(self)) entries.Add(entry.DeepClone());
						foreach (var friend in friendsOf(self)) roster.Add(rosterEntry(friend));
					}
					reply = new JsonObject { ["type"] = "Profile", ["friends"] = roster, ["invitations"] = entries, ["blocked"] = new JsonArray(), ["max_roster_limit"] = 100 };
				}
				else if (type == "CreateInvitation")
				{
					string to = invitee((string)message["username"] ?? "");
					if (to == null) reply = error("Account not found.", 404);
					else
					{
						reply = new JsonObject { ["type"] = "InvitationEntry", ["from"] = accountOf(self), ["from_username"] = nameOf(self), ["to"] = accountOf(to), ["to_username"] = nameOf(to) };
						lock (invitations) invitations.Add((JsonObject)reply.DeepClone());
						push(to, (JsonObject)reply.DeepClone());
					}
				}
				else if ((type == "AcceptInvitation" || type == "DeclineInvitation" || type == "RemoveRelationship") && usernamesByAccount.TryGetValue((string)message["account_id"] ?? "", out username))
				{
					int invited;
					lock (invitations)
					{
						invited = invitations.RemoveAll(i => (string)i["from"] == accountOf(username) && (string)i["to"] == accountOf(self));
						if (type == "AcceptInvitation" && invited > 0) { friendsOf(self).Add(username); friendsOf(username).Add(self); }
						if (type == "RemoveRelationship") { friendsOf(self).Remove(username); friendsOf(username).Remove(self); }
					}
					if (type == "AcceptInvitation")
					{
						reply = invited > 0 ? rosterEntry(username) : error("No invitation from that account.", 404);
						if (invited > 0) push(username, rosterEntry(self));
					}
					else
					{
						string removal = type == "DeclineInvitation" ? "InvitationRemoval" : "RosterRemoval";
						reply = new JsonObject { ["type"] = removal, ["account_id"] = accountOf(username) };
						push(username, new JsonObject { ["type"] = removal, ["account_id"] = accountOf(self) });
					}
				}
				else reply = error("Unsupported message " + type + ".", 400);
				send(socket, reply);
			}
			// Its friends see it gone.
			if (self != null && sockets.TryRemove(new KeyValuePair<string, WebSocket>(self, socket))) tellFriends(self);
		}

		/// <summary>The username of the account an invitation names by e-mail or by friend code; null for one it does not know.</summary>
		private string invitee(string name)
		{
			if (created.ContainsKey(name) || usernamesByToken.Values.Contains(name)) return name;
			foreach (var made in created)
				if ((string)made.Value["friendCode"] == name) return made.Key;
			return null;
		}

		/// <summary>The name the account is sent by: its friend code, or its e-mail when it has no screen name.</summary>
		private string nameOf(string username)
		{
			JsonObject made;
			return created.TryGetValue(username, out made) && !string.IsNullOrEmpty((string)made["ScreenName"]) ? (string)made["friendCode"] : username;
		}

		/// <summary>Under the invitations' lock.</summary>
		private HashSet<string> friendsOf(string username)
		{
			HashSet<string> kept;
			if (!friends.TryGetValue(username, out kept)) friends[username] = kept = new HashSet<string>();
			return kept;
		}

		/// <summary>The account as its friends list it: with whether its socket is open.</summary>
		private JsonObject rosterEntry(string username)
		{
			return new JsonObject { ["type"] = "RosterEntry", ["account_id"] = accountOf(username), ["username"] = nameOf(username), ["online"] = sockets.ContainsKey(username) };
		}

		/// <summary>The account's presence, to each of its friends.</summary>
		private void tellFriends(string username)
		{
			List<string> told;
			lock (invitations) told = new List<string>(friendsOf(username));
			foreach (var friend in told) push(friend, rosterEntry(username));
		}

		/// <summary>To the username's socket, when it has one open.</summary>
		private void push(string username, JsonObject message)
		{
			WebSocket socket;
			// The socket may have closed since.
			if (sockets.TryGetValue(username, out socket))
				try { send(socket, message); }
				catch (Exception) {}
		}

		/// <summary>One message at a time a socket, from its own connection or another's push.</summary>
		private static void send(WebSocket socket, JsonObject message)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(message.ToJsonString());
			lock (socket) socket.SendAsync(new ArraySegment<byte>(bytes), WebSocketMessageType.Text, true, CancellationToken.None).Wait();
		}

		/// <summary>403, with the error body a refused sign-in reads.</summary>
		private static JsonObject refuse(HttpListenerContext context)
		{
			context.Response.StatusCode = 403;
			return new JsonObject { ["code"] = 403, ["text"] = "Wrong username or password." };
		}

		private static JsonObject error(string text, int code)
		{
			return new JsonObject { ["type"] = "ServerError", ["message"] = text, ["code"] = code };
		}
	}
}
