/*
 * Keeps the list of blocked-account entries in step with socket messages. A full list replaces it,
 * a single entry replaces any entry with the same account ID, and a removal drops entries by
 * account ID.
 */
using System.Collections.Generic;
using solnerex.core.platform.websocket.incoming;

namespace solnerex.core.platform.providers
{
	/// <summary>
	/// The accounts the signed-in account has blocked.
	/// </summary>
	public class PlatformBlockedAccounts
	{
		private readonly List<BlockedAccountEntry> blocked = new List<BlockedAccountEntry>();

		public void UpdateBlocked(BlockedAccounts msg)
		{
			UpdateBlocked(msg.Entries);
		}

		public void UpdateBlocked(BlockedAccountEntry[] entries)
		{
			blocked.Clear();
			if (entries != null) blocked.AddRange(entries);
		}

		public void AddBlocked(BlockedAccountEntry entry)
		{
			// The old entry is dropped first, so a repeated entry for one account replaces it
			// instead of doubling it.
			blocked.RemoveAll(b => b.AccountID == entry.AccountID);
			blocked.Add(entry);
		}

		public void RemoveBlocked(BlockedRemoval removal)
		{
			blocked.RemoveAll(b => b.AccountID == removal.AccountID);
		}

		public void Clear()
		{
			blocked.Clear();
		}
	}
}
