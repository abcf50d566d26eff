/*
 * Collects private chat messages from the session into a queue, accepting only senders listed in
 * the latest match-found event. A match-found event replaces the player set and game id. A
 * disconnect, or EndSession for the current game, clears players, queue and game id together.
 * Consumers poll Count and then Dequeue. Messages with missing sender info, or from accounts
 * outside the match, are logged and dropped.
 */
using solnerex.core;
using solnerex.core.account;
using solnerex.core.chat.messages.incoming;
using solnerex.core.match;
using solnerex.core.matchmaking.messages.incoming;
using solnerex.core.session;
using System.Collections.Generic;
using UnityEngine;

namespace cardinal.src.chat
{
	public class ChatQueueProvider : MonoBehaviour
	{
		public GameID GameID { get; private set; }

		private readonly Queue<NotifyPrivateChat> queue = new Queue<NotifyPrivateChat>();
		/// <summary>
		/// Accounts allowed to send queued chat; it is empty until a match is found, so every chat
		/// before that is dropped.
		/// </summary>
		private readonly HashSet<AccountID> players = new HashSet<AccountID>();

		public int Count { get { return queue.Count; } }
		/// <summary>
		/// Queue.Dequeue throws on an empty queue, so check Count first.
		/// </summary>
		public NotifyPrivateChat Dequeue() { return queue.Dequeue(); }

		private void Start()
		{
			var session = Finder.FindOrThrow<SessionProvider>();
			
			session.AddListener<SessionProvider.Disconnected>(handle);
			session.AddListener<NotifyPrivateChat>(handle);
			session.AddListener<MatchFound>(handle);
		}
		
		private void Clear()
		{
			GameID = null;
			players.Clear();
			queue.Clear();
		}

		private void handle(SessionProvider.Disconnected evt)
		{
			Clear();
		}

		private void handle(NotifyPrivateChat evt)
		{
			if (evt.UserInfo == null)
			{
				Debug.LogWarning("NotifyPrivateChat is missing sender ChatUserInfo.");
			}
			else if (evt.UserInfo.AccountID == null)
			{
				Debug.LogWarning("NotifyPrivateChat sender ChatUserInfo is missing AccountID");
			}
			else if (!players.Contains(evt.UserInfo.AccountID))
			{
				Debug.LogWarning("Dropping unexpected chat from " + evt.UserInfo.AccountID);
			}
			else
			{
				queue.Enqueue(evt);
			}
		}

		private void handle(MatchFound evt)
		{
			Clear();
			players.UnionWith(evt.Players);
			GameID = evt.GameID;
		}

		public void EndSession(GameID gameID)
		{
			if (GameID == gameID && GameID != null)
			{
				Clear();
			}
		}
	}
}
