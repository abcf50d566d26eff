using System.Collections.Generic;
using solnerex.core.data.@async;
using solnerex.core.notifications.messages.incoming;
using UnityEngine;

namespace solnerex.core.notifications
{
	/// <summary>
	/// Scene access to the player's notifications. Everything but Initialized needs SetSource
	/// called first. A notice stays unseen until MarkSeen, however long it stays unacknowledged.
	/// </summary>
	public sealed class Notifications : MonoBehaviour, IAsyncData, IVersionedModel
	{
		private INotificationsSource source;
		private readonly HashSet<NotificationID> seen = new HashSet<NotificationID>();

		public void SetSource(INotificationsSource source)
		{
			this.source = source;
		}

		public bool Initialized
		{
			get { return source != null && source.Initialized; }
		}

		public ulong Version
		{
			get { return source.Version; }
		}

		void IAsyncData.Request()
		{
			source.Request();
		}

		public void Acknowledge(Notification notice)
		{
			source.Acknowledge(notice);
		}

		/// <summary>
		/// The first notice whose payload is a T; false while the notices are not loaded.
		/// </summary>
		public bool TryGet<T>(out Notification notice)
		{
			if (Initialized)
			{
				foreach (Notification candidate in source.All)
				{
					if (candidate.Payload is T)
					{
						notice = candidate;
						return true;
					}
				}
			}
			notice = null;
			return false;
		}

		/// <summary>
		/// Read live: a MarkSeen or a change of the source shows in the next enumeration.
		/// </summary>
		public IEnumerable<Notification> Unseen
		{
			get
			{
				foreach (Notification notice in source.All)
				{
					if (!seen.Contains(notice.ID))
					{
						yield return notice;
					}
				}
			}
		}

		public void MarkSeen(NotificationID id)
		{
			seen.Add(id);
		}
	}
}
