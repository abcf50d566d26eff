// The game server's stand-in: one account as it keeps it in memory.
using System;
using System.Collections.Generic;

namespace GameServer
{
	public sealed class Account
	{
		public readonly Guid AccountID = Guid.NewGuid();
		public readonly Guid Token = Guid.NewGuid();
		public string Username;
		public readonly HashSet<int> SignedDocs = new HashSet<int>();
		/// <summary>Writes a message to the connection that last logged in to this account; null when none.</summary>
		public Action<System.Text.Json.Nodes.JsonObject> Deliver;
	}
}
