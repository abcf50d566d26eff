using System;
using System.Collections.Generic;
using solnerex.core.platform.websocket.incoming;

namespace solnerex.core.platform.providers
{
	/// <summary>
	/// The friends of the signed-in account, kept from the platform socket's roster messages.
	/// </summary>
	public class PlatformFriends
	{
		private readonly List<RosterEntry> friends = new List<RosterEntry>();

		public event Action OnUpdated;

		public IList<RosterEntry> All { get { return friends.AsReadOnly(); } }

		public void UpdateRoster(Roster roster)
		{
			UpdateFriends(roster.Entries);
		}

		public void UpdateFriends(RosterEntry[] entries)
		{
			friends.Clear();
			if (entries != null) friends.AddRange(entries);
			updated();
		}

		/// <summary>
		/// A new friend, or a known one whose entry (presence) changed.
		/// </summary>
		public void AddFriend(RosterEntry entry)
		{
			friends.RemoveAll(f => f.AccountID == entry.AccountID);
			friends.Add(entry);
			updated();
		}

		public void RemoveFriend(RosterRemoval removal)
		{
			friends.RemoveAll(f => f.AccountID == removal.AccountID);
			updated();
		}

		public void Clear()
		{
			friends.Clear();
			updated();
		}

		private void updated()
		{
			if (OnUpdated != null) OnUpdated();
		}
	}
}
