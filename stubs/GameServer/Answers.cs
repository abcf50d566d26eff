// The game server's stand-in: what it answers to each message a client job sends, per connection.
// The first message of a connection is the session request to the gateway (any name; an optional
// "sessionID" is a queue ticket from an earlier GatewayThrottled). After the grant it answers the
// authentication messages and the simple requests that the client's jobs send right after login.
// A private chat goes to the target account's connection and back to its sender.
// Replies are built from what the client sent and the stand-in's memory; no game rule is kept.
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GameServer
{
	public sealed class Answers
	{
		private static readonly string[] validAuthTypes = { "Hydra", "HydraDevice", "sha1" };

		private static readonly int[] legalDocIDs = { 1 };

		private readonly ServerState state;
		private readonly Action<JsonObject> push;
		private bool granted;
		private Account account;
		private readonly List<string> joinedTournaments = new List<string>();

		public Answers(ServerState state, Action<JsonObject> push)
		{
			this.state = state;
			this.push = push;
		}

		public List<JsonObject> Answer(string name, JsonNode value)
		{
			var replies = new List<JsonObject>();
			var fields = value as JsonObject ?? new JsonObject();

			if (!granted)
			{
				string ticket;
				if (state.Admit(Text(fields["sessionID"]), out ticket))
				{
					granted = true;
					replies.Add(Envelope("GrantedSession", new JsonObject
					{
						["version"] = "stand-in",
						["serverTime"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
						["options"] = Social.Options()
					}));
				}
				else
				{
					replies.Add(Envelope("GatewayThrottled", new JsonObject
					{
						["sessionID"] = ticket,
						["positionInQueue"] = 1,
						["waitTime"] = 1
					}));
				}
				return replies;
			}

			switch (name)
			{
				case "RequestAuthType":
					var types = new JsonArray();
					foreach (var type in validAuthTypes) types.Add(type);
					replies.Add(Envelope("RequestedAuthType", new JsonObject { ["validAuthTypes"] = types }));
					break;
				case "RequestDigestSalt":
					replies.Add(Envelope("DigestSalt", new JsonObject { ["salt"] = Guid.NewGuid().ToString("N") }));
					break;
				case "AuthenticateHydraDeviceID":
					replies.Add(authenticateDevice(value, Text(fields["deviceID"])));
					break;
				case "AnonymousAccountRegistration":
					replies.Add(registerGuest(value, Text(fields["deviceID"])));
					break;
				case "ForgetDevice":
					replies.Add(Envelope(state.ForgetDevice(Text(fields["deviceID"])) ? "ForgetDeviceAck" : "NoTokenForDeviceID", new JsonObject()));
					break;
				case "GetNotifications":
					replies.Add(Envelope("NotificationsRequested", new JsonObject { ["notificationList"] = new JsonArray() }));
					break;
				case "GetPBMGames":
					replies.Add(Envelope("PlayerInGames", new JsonObject { ["reconnectableGames"] = PlayByMail.Games(account) }));
					break;
				case "GetScenarios":
					replies.Add(Envelope("ScenariosRequested", new JsonObject { ["scenarios"] = new JsonArray() }));
					break;
				case "AcceptHydraLegalDoc":
					if (account == null) break;
					var doc = fields["docVersionID"] as JsonValue;
					int docID;
					if (doc != null && doc.TryGetValue(out docID)) account.SignedDocs.Add(docID);
					replies.Add(legalDocs());
					break;
				case "ResendEmailVerification":
					bool known = account != null && account.Username != null && account.Username == Text(fields["username"]);
					replies.Add(Envelope("IsEmailInUse", new JsonObject { ["inUse"] = known }));
					break;
				case "PrivateChat":
					if (account == null) break;
					replies.Add(privateChat(fields));
					break;
				case "JoinAsyncTournament":
					var tournament = Text(fields["tournamentID"]);
					replies.Add(string.IsNullOrEmpty(tournament)
						? Envelope("JoinAsyncTournamentError", new JsonObject { ["error"] = new JsonObject { ["key"] = "gauntlet.error.noTournament" } })
						: Envelope("AsyncTournamentJoined", new JsonObject { ["tournamentID"] = tournament }));
					if (!string.IsNullOrEmpty(tournament) && !joinedTournaments.Contains(tournament)) joinedTournaments.Add(tournament);
					break;
				case "GetTopRankedStandings":
					replies.Add(Envelope("AsyncTournamentLeaderboardTopRankedStandings", new JsonObject { ["tournamentID"] = Text(fields["tournamentID"]), ["standings"] = new JsonArray(), ["playerRank"] = 0 }));
					break;
				case "GetAsyncTournaments":
					var runs = new JsonArray();
					foreach (var id in joinedTournaments) runs.Add(new JsonObject { ["tournamentID"] = id, ["wins"] = 0, ["losses"] = 0 });
					replies.Add(Envelope("AsyncTournaments", new JsonObject { ["tournaments"] = new JsonArray(), ["progress"] = runs }));
					break;
				case "SyncChallenges":
					replies.Add(Envelope("SyncChallengesSuccess", new JsonObject()));
					break;
				case "GetActiveDrafts":
					// The stand-in runs no drafts: the account is in none.
					replies.Add(Envelope("ActiveDrafts", new JsonObject { ["states"] = new JsonObject() }));
					break;
				case "RequestChaosArenaStatus":
					replies.Add(Envelope("ChaosArenaStatusUpdated", new JsonObject { ["status"] = "NotVisible" }));
					break;
				case "RedeemCode":
					// The stand-in holds no codes: every code is refused, named as the client sent it.
					replies.Add(Envelope("CodeRedemptionFailure", new JsonObject { ["code"] = Text(fields["code"]), ["reason"] = "coderedemption.unknown" }));
					break;
				default:
					if (Challenges.Answer(state, account, name, fields, replies)) break;
					if (Standings.Answer(account, name, fields, replies)) break;
					if (Commerce.Answer(account, name, fields, replies)) break;
					if (Decks.Answer(account, name, fields, replies)) break;
					if (Login.Answer(state, account, name, fields, replies)) break;
					if (Modes.Answer(joinedTournaments, name, fields, replies)) break;
					if (Social.Answer(account, name, fields, replies)) break;
					if (Shell.Answer(name, replies)) break;
					if (Ui.Answer(name, fields, replies)) break;
					if (Versus.Answer(account, push, name, fields, replies)) break;
					if (Zen.Answer(account, name, fields, replies)) break;
					if (Hydra.Answer(name, replies)) break;
					if (PlayByMail.Answer(state, account, name, fields)) break;
					if (name != null && name.StartsWith("Authenticate", StringComparison.Ordinal))
						replies.Add(authenticateCredentials(value, fields));
					break;
			}
			if (replies.Count == 1 && Text(replies[0]["name"]) == "AuthenticationSuccessful")
			{
				replies.Add(legalDocs());
				Social.GrantFriendsSession(account, replies);
			}
			return replies;
		}

		/// <summary>The required documents the session's account has not signed yet.</summary>
		private JsonObject legalDocs()
		{
			var docs = new JsonArray();
			foreach (var id in legalDocIDs)
				if (!account.SignedDocs.Contains(id))
					docs.Add(new JsonObject { ["id"] = id, ["docType"] = "EULA", ["fullName"] = "End User Licence Agreement", ["url"] = "about:blank" });
			return Envelope("RequiredLegalDocs", new JsonObject { ["legalDocs"] = docs });
		}

		/// <summary>Known device: its account. Unknown device: NoTokenForDeviceID. No device id: refused.</summary>
		private JsonObject authenticateDevice(JsonNode value, string deviceID)
		{
			if (!(value is JsonObject)) return refusal("AuthenticationError", "login.cannotAuthenticate");
			if (string.IsNullOrEmpty(deviceID)) return refusal("AuthenticationFailed", "login.noDeviceID");
			var account = state.ForDevice(deviceID);
			return account == null ? Envelope("NoTokenForDeviceID", new JsonObject()) : success(account, null);
		}

		/// <summary>
		/// A guest account per device id; its token goes back in supplementaryInfo, an object (the
		/// client's social provider reads that field as a dictionary).
		/// </summary>
		private JsonObject registerGuest(JsonNode value, string deviceID)
		{
			if (!(value is JsonObject)) return refusal("AuthenticationError", "login.cannotAuthenticate");
			if (string.IsNullOrEmpty(deviceID)) return refusal("AuthenticationFailed", "login.noDeviceID");
			var account = state.GuestForDevice(deviceID);
			return success(account, new JsonObject { ["token"] = account.Token.ToString() });
		}

		/// <summary>
		/// Name and password, access token, game token or digest: any non-empty secret is taken, and
		/// the account is the one of that name (or token). An empty one is refused.
		/// </summary>
		private JsonObject authenticateCredentials(JsonNode value, JsonObject fields)
		{
			if (!(value is JsonObject)) return refusal("AuthenticationError", "login.cannotAuthenticate");
			string username = Text(fields["username"]);
			string secret = Text(fields["password"]) ?? Text(fields["accessToken"]) ?? Text(fields["gameToken"]) ?? Text(fields["digest"]);
			if (string.IsNullOrEmpty(secret) || username == "")
				return refusal("AuthenticationFailed", "login.invalidCredentials");
			string key = username != null ? "user:" + username : "token:" + secret;
			return success(state.ForCredential(key, username, Text(fields["deviceID"])), null);
		}

		/// <summary>
		/// Delivers the message to the target account's connection when it is online; the sender gets
		/// the same notification back, saying whether the target was online.
		/// </summary>
		private JsonObject privateChat(JsonObject fields)
		{
			var target = state.ForID(Text(fields["accountID"]));
			Func<bool, JsonObject> notify = online => Envelope("NotifyPrivateChat", new JsonObject
			{
				["userInfo"] = new JsonObject { ["accountID"] = account.AccountID.ToString(), ["displayName"] = account.Username },
				["toUserInfo"] = new JsonObject { ["accountID"] = Text(fields["accountID"]), ["displayName"] = target?.Username },
				["message"] = Text(fields["message"]),
				["purpose"] = Text(fields["purpose"]),
				["targetWasOnline"] = online
			});
			var deliver = target?.Deliver;
			bool online = false;
			if (deliver != null)
			{
				// The target's connection may have closed since it logged in.
				try { deliver(notify(true)); online = true; }
				catch (Exception) {}
			}
			return notify(online);
		}

		private JsonObject success(Account account, JsonObject supplementaryInfo)
		{
			this.account = account;
			account.Deliver = push;
			return Envelope("AuthenticationSuccessful", new JsonObject
			{
				["account"] = new JsonObject
				{
					["username"] = account.Username,
					["accountID"] = account.AccountID.ToString(),
					["attributes"] = account.Attributes()
				},
				["sessionID"] = Guid.NewGuid().ToString(),
				["supplementaryInfo"] = supplementaryInfo
			});
		}

		/// <summary>AuthenticationFailed or AuthenticationError; the reason is a localization key.</summary>
		private static JsonObject refusal(string name, string reason)
		{
			return Envelope(name, new JsonObject { ["reason"] = reason });
		}

		public static JsonObject Envelope(string name, JsonNode value)
		{
			return new JsonObject { ["name"] = name, ["value"] = value };
		}

		/// <summary>The node's text when it is a JSON string, else null.</summary>
		public static string Text(JsonNode node)
		{
			var v = node as JsonValue;
			return v != null && v.GetValueKind() == JsonValueKind.String ? v.GetValue<string>() : null;
		}
	}
}
