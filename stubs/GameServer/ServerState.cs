// The game server's stand-in: what it remembers between connections, in memory only: the queue
// tickets it handed out, the accounts it made and the devices linked to them.
using System;
using System.Collections.Generic;

namespace GameServer
{
	public sealed class ServerState
	{
		/// <summary>Answer a session request that carries no ticket of ours with GatewayThrottled.</summary>
		public bool Throttle;

		/// <summary>Write a line for each connection, message and answer.</summary>
		public bool Log;

		/// <summary>Send every reply frame zlib-compressed.</summary>
		public bool CompressReplies;

		private readonly object gate = new object();
		private readonly HashSet<string> queueTickets = new HashSet<string>();
		private readonly Dictionary<string, Account> accountsByCredential = new Dictionary<string, Account>();
		private readonly Dictionary<string, Account> accountsByDevice = new Dictionary<string, Account>();
		private int guests;

		/// <summary>
		/// True when the session is granted; otherwise ticket is the queue ticket to come back with.
		/// </summary>
		public bool Admit(string sessionID, out string ticket)
		{
			lock (gate)
			{
				ticket = null;
				if (!Throttle || (sessionID != null && queueTickets.Contains(sessionID))) return true;
				ticket = Guid.NewGuid().ToString();
				queueTickets.Add(ticket);
				return false;
			}
		}

		public Account ForDevice(string deviceID)
		{
			lock (gate)
			{
				Account account;
				return accountsByDevice.TryGetValue(deviceID, out account) ? account : null;
			}
		}

		/// <summary>The guest account of this device, made on its first registration.</summary>
		public Account GuestForDevice(string deviceID)
		{
			lock (gate)
			{
				Account account;
				if (!accountsByDevice.TryGetValue(deviceID, out account))
				{
					account = new Account { Username = "Guest" + (++guests) };
					accountsByDevice[deviceID] = account;
				}
				return account;
			}
		}

		/// <summary>The account for a name or token, made when first seen; the device is linked to it.</summary>
		public Account ForCredential(string key, string username, string deviceID)
		{
			lock (gate)
			{
				Account account;
				if (!accountsByCredential.TryGetValue(key, out account))
				{
					account = new Account { Username = username ?? "Player" + (accountsByCredential.Count + 1) };
					accountsByCredential[key] = account;
				}
				if (!string.IsNullOrEmpty(deviceID)) accountsByDevice[deviceID] = account;
				return account;
			}
		}

		/// <summary>The account of that id, or null.</summary>
		public Account ForID(string accountID)
		{
			lock (gate)
			{
				foreach (var account in accountsByCredential.Values)
					if (account.AccountID.ToString() == accountID) return account;
				foreach (var account in accountsByDevice.Values)
					if (account.AccountID.ToString() == accountID) return account;
				return null;
			}
		}

		public bool ForgetDevice(string deviceID)
		{
			lock (gate)
			{
				return deviceID != null && accountsByDevice.Remove(deviceID);
			}
		}
	}
}
