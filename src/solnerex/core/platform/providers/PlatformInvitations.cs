/*
 * Holds friend invitations in both directions, either rebuilt from a full list or changed one at a
 * time, and raises OnUpdated after changes. The sent and received views split the list by
 * comparing From with Profile.Self's account ID, and they are evaluated again on each enumeration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using solnerex.core.platform.websocket.incoming;

namespace solnerex.core.platform.providers
{
	/// <summary>
	/// The friend invitations the signed-in account has sent and received.
	/// </summary>
	public class PlatformInvitations
	{
		private readonly List<InvitationEntry> invitations = new List<InvitationEntry>();

		public event Action OnUpdated;

		public IList<InvitationEntry> All { get { return invitations.AsReadOnly(); } }

		public IEnumerable<InvitationEntry> SentInvitations
		{
			get { return invitations.Where(sentBySelf); }
		}

		public IEnumerable<InvitationEntry> ReceivedInvitations
		{
			get { return invitations.Where(i => !sentBySelf(i)); }
		}

		public void UpdateInvitations(Invitations msg)
		{
			UpdateInvitations(msg.Entries);
		}

		public void UpdateInvitations(InvitationEntry[] entries)
		{
			invitations.Clear();
			if (entries != null) invitations.AddRange(entries);
			updated();
		}

		public void AddInvitation(InvitationEntry entry)
		{
			invitations.Add(entry);
			updated();
		}

		public void RemoveInvitation(InvitationRemoval removal)
		{
			remove(removal.AccountID);
		}

		/// <summary>
		/// A new friend: the invitation between us is done with.
		/// </summary>
		public void RemoveInvitation(RosterEntry friend)
		{
			remove(friend.AccountID);
		}

		public void Clear()
		{
			invitations.Clear();
			updated();
		}

		private void remove(string accountID)
		{
			// Drops every invitation that has that account on either side. OnUpdated is raised
			// only if something was removed, so a removal for an unknown account raises nothing.
			if (invitations.RemoveAll(i => i.From == accountID || i.To == accountID) > 0) updated();
		}

		private static bool sentBySelf(InvitationEntry invitation)
		{
			// With nobody signed in, nothing counts as sent, so every invitation falls into
			// ReceivedInvitations.
			return Profile.Self != null && invitation.From == Profile.Self.AccountID;
		}

		private void updated()
		{
			if (OnUpdated != null) OnUpdated();
		}
	}
}
