// The friends service's stand-in (--friends), on its own loopback port: the HTTP service that the
// client's friends list calls (the session options' friendsURL). A session id handed out with
// GrantedSocialSession names the calling account (header x-friends-session-id); a buid is the game
// server's account id. It keeps the friendships, friend requests, blocks and each account's posted
// status in memory and answers in the service's shape: {code, response} ({code, response_list} for
// a status list), an HTTP error with {code, message} for an unknown session, account or path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;

namespace GameServer
{
	public sealed class FriendsEndpoint
	{
		private const int OK = 16000;

		private readonly HttpListener listener = new HttpListener();
		private readonly bool log;
		private readonly object gate = new object();
		private readonly Dictionary<string, Account> accountsBySession = new Dictionary<string, Account>();
		private readonly Dictionary<string, Account> accountsByBuid = new Dictionary<string, Account>();
		/// <summary>Both directions of each friendship: buid to its friends' buids and since when.</summary>
		private readonly Dictionary<string, Dictionary<string, string>> friends = new Dictionary<string, Dictionary<string, string>>();
		/// <summary>Receiver's buid to the requesters' buids and the request dates.</summary>
		private readonly Dictionary<string, Dictionary<string, string>> requests = new Dictionary<string, Dictionary<string, string>>();
		/// <summary>Blocker's buid to the blocked buids.</summary>
		private readonly Dictionary<string, HashSet<string>> blocks = new Dictionary<string, HashSet<string>>();
		private readonly Dictionary<string, JsonObject> statuses = new Dictionary<string, JsonObject>();

		public FriendsEndpoint(bool log)
		{
			this.log = log;
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			Port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			listener.Prefixes.Add(URL);
		}

		public int Port { get; private set; }

		public string URL { get { return "http://127.0.0.1:" + Port + "/"; } }

		public void Start()
		{
			listener.Start();
			new Thread(() => { while (true) { var context = listener.GetContext(); Task.Run(() => serve(context)); } }) { IsBackground = true }.Start();
		}

		/// <summary>A new friends session for the account: the friendResponse of GrantedSocialSession.</summary>
		public JsonObject Grant(Account account)
		{
			string session = Guid.NewGuid().ToString("N");
			lock (gate)
			{
				accountsBySession[session] = account;
				accountsByBuid[account.AccountID.ToString()] = account;
			}
			return new JsonObject { ["code"] = OK, ["response"] = new JsonObject { ["session_id"] = session } };
		}

		private void serve(HttpListenerContext context)
		{
			var request = context.Request;
			string body = new StreamReader(request.InputStream).ReadToEnd();
			if (log) Console.WriteLine("friends: " + request.HttpMethod + " " + request.Url.PathAndQuery + " " + body);
			int status = 200;
			JsonNode answer;
			lock (gate)
			{
				Account self;
				accountsBySession.TryGetValue(request.Headers["x-friends-session-id"] ?? "", out self);
				if (self == null)
				{
					status = 401;
					answer = new JsonObject { ["code"] = 401, ["message"] = "Unknown friends session." };
				}
				else
				{
					string path = request.Url.AbsolutePath.TrimEnd('/');
					var buids = new List<string>();
					if (request.HttpMethod == "POST")
					{
						var posted = JsonNode.Parse(body == "" ? "{}" : body)["buids"] as JsonArray;
						if (posted != null) foreach (var buid in posted) buids.Add((string)buid);
					}
					answer = answerFor(self.AccountID.ToString(), request.HttpMethod + " " + path, buids, request.QueryString["search_term"], body, ref status);
				}
			}
			byte[] bytes = Encoding.UTF8.GetBytes(answer.ToJsonString());
			context.Response.StatusCode = status;
			context.Response.ContentType = "application/json";
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}

		private JsonNode answerFor(string me, string call, List<string> buids, string searchTerm, string body, ref int status)
		{
			foreach (var buid in buids)
			{
				if (!accountsByBuid.ContainsKey(buid) || buid == me)
				{
					status = 404;
					return new JsonObject { ["code"] = 404, ["message"] = "Unknown account " + buid + "." };
				}
			}
			string now = DateTime.UtcNow.ToString("o");
			switch (call)
			{
				case "GET /friends":
					var friendList = new JsonArray();
					foreach (var friend in of(friends, me))
						friendList.Add(new JsonObject { ["friends_since"] = friend.Value, ["firstparty_friendships"] = new JsonArray(), ["bnet_friendship"] = false, ["friend"] = profile(friend.Key) });
					return reply(new JsonObject { ["friend_list"] = friendList });
				case "POST /friends/status/list":
					var items = new JsonArray();
					foreach (var buid in buids)
					{
						JsonObject posted;
						statuses.TryGetValue(buid, out posted);
						items.Add(new JsonObject
						{
							["code"] = OK,
							["response"] = new JsonObject
							{
								["status"] = posted == null ? "offline" : posted["status"].DeepClone(),
								["buid"] = buid,
								["status_info_list"] = posted == null ? new JsonArray() : new JsonArray(posted.DeepClone())
							}
						});
					}
					return new JsonObject { ["code"] = OK, ["response_list"] = items };
				case "POST /friends/status":
					var mine = JsonNode.Parse(body).AsObject();
					statuses[me] = mine;
					return reply(mine.DeepClone());
				case "GET /friends/block":
					var blocked = new JsonArray();
					if (blocks.ContainsKey(me)) foreach (var buid in blocks[me]) blocked.Add(profile(buid));
					return reply(new JsonObject { ["blocked"] = blocked });
				case "GET /friends/requests":
					var incoming = new JsonArray();
					foreach (var requester in of(requests, me))
						incoming.Add(new JsonObject { ["requester"] = profile(requester.Key), ["request_date"] = requester.Value });
					return reply(new JsonObject { ["requests_list"] = incoming });
				case "GET /friends/requests/sent":
					var sent = new JsonArray();
					foreach (var receiver in requests)
						if (receiver.Value.ContainsKey(me))
							sent.Add(new JsonObject { ["receiver"] = profile(receiver.Key), ["request_date"] = receiver.Value[me] });
					return reply(new JsonObject { ["requests_list"] = sent });
				case "GET /friends/search":
					var found = new JsonArray();
					foreach (var account in accountsByBuid.Values)
					{
						string buid = account.AccountID.ToString();
						if (buid != me && account.Username != null && !string.IsNullOrEmpty(searchTerm)
							&& account.Username.IndexOf(searchTerm, StringComparison.OrdinalIgnoreCase) >= 0)
							found.Add(profile(buid));
					}
					return reply(new JsonObject { ["result"] = found });
				case "POST /friends/requests":
					// A request to a friend, or to or from an account that blocks the other, is dropped.
					foreach (var buid in buids)
						if (!of(friends, me).ContainsKey(buid) && !isBlocked(me, buid) && !isBlocked(buid, me))
							of(requests, buid)[me] = now;
					return reply(new JsonObject());
				case "POST /friends/requests/accept":
				case "POST /friends/requests/reject":
					foreach (var buid in buids)
					{
						if (!of(requests, me).Remove(buid) || call.EndsWith("reject")) continue;
						of(friends, me)[buid] = now;
						of(friends, buid)[me] = now;
					}
					return reply(new JsonObject());
				case "POST /friends/unfriend":
					foreach (var buid in buids)
					{
						of(friends, me).Remove(buid);
						of(friends, buid).Remove(me);
					}
					return reply(new JsonObject());
				case "POST /friends/block":
					foreach (var buid in buids)
					{
						if (!blocks.ContainsKey(me)) blocks[me] = new HashSet<string>();
						blocks[me].Add(buid);
						of(friends, me).Remove(buid);
						of(friends, buid).Remove(me);
						of(requests, me).Remove(buid);
						of(requests, buid).Remove(me);
					}
					return reply(new JsonObject());
				case "POST /friends/unblock":
					foreach (var buid in buids)
						if (blocks.ContainsKey(me)) blocks[me].Remove(buid);
					return reply(new JsonObject());
			}
			status = 404;
			return new JsonObject { ["code"] = 404, ["message"] = "No such call: " + call + "." };
		}

		private bool isBlocked(string blocker, string buid)
		{
			return blocks.ContainsKey(blocker) && blocks[blocker].Contains(buid);
		}

		private static Dictionary<string, string> of(Dictionary<string, Dictionary<string, string>> table, string buid)
		{
			Dictionary<string, string> entries;
			if (!table.TryGetValue(buid, out entries)) table[buid] = entries = new Dictionary<string, string>();
			return entries;
		}

		private JsonObject profile(string buid)
		{
			return new JsonObject { ["buid"] = buid, ["username"] = accountsByBuid[buid].Username };
		}

		private static JsonObject reply(JsonNode response)
		{
			return new JsonObject { ["code"] = OK, ["response"] = response };
		}
	}
}
