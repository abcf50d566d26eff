// The game server's stand-in: one account as it keeps it in memory.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public sealed class Account
	{
		public readonly Guid AccountID = Guid.NewGuid();
		public readonly Guid Token = Guid.NewGuid();
		public string Username;
		public readonly HashSet<int> SignedDocs = new HashSet<int>();
		/// <summary>The digits of a platform account's friend code (its name is the screen name); null for other accounts.</summary>
		public string ScreenNameID;
		/// <summary>The attributes a login answer carries: a platform account's screen name and its id.</summary>
		public JsonNode Attributes()
		{
			if (ScreenNameID == null) return new JsonObject();
			return new JsonArray(new JsonObject { ["name"] = 10360, ["value"] = Username }, new JsonObject { ["name"] = 10361, ["value"] = ScreenNameID });
		}
		/// <summary>Writes a message to the connection that last logged in to this account; null when none.</summary>
		public Action<JsonObject> Deliver;
	}
}
