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
	}
}
