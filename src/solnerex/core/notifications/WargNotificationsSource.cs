/*
 * Keeps the list of unacknowledged notifications for the current session. Request sends one
 * GetNotifications message, the NotificationsRequested reply fills the list and sets Initialized,
 * and after that each pushed Notification is added. Notifications that the autoAcknowledge
 * predicate accepts are acknowledged at once and never stored, and IDs already seen are dropped
 * with a warning. Acknowledge and AcknowledgeAll remove entries locally and tell the server, while
 * a Disconnected event empties everything so Request must be called again; every change calls
 * markDirty.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using solnerex.core.notifications.messages.incoming;
using solnerex.core.notifications.messages.outgoing;
using solnerex.core.session;


namespace solnerex.core.notifications
{
	public class WargNotificationsSource : VersionedModel, INotificationsSource
	{
		/// <summary>
		/// Throws InvalidOperationException until the first NotificationsRequested reply has been
		/// handled; the returned view tracks the live list, so it need not be fetched again after
		/// changes.
		/// </summary>
		public ReadOnlyCollection<Notification> All
		{
			get
			{
				assertInitialized();
				return readonlyAll;
			}
		}

		public bool Initialized { get; private set; }

		public WargNotificationsSource(SessionProvider sessionProvider, Predicate<Notification> autoAcknowledge)
		{
			this.sessionProvider = sessionProvider;
			// A null predicate means nothing is auto-acknowledged.
			this.autoAcknowledge = autoAcknowledge ?? NEVER_AUTO_ACKNOWLEDGE;
			writableAll = new List<Notification>();
			processedNotifications = new HashSet<NotificationID>();
			readonlyAll = writableAll.AsReadOnly();

			sessionProvider.AddListener<SessionProvider.Disconnected>(handle);
			sessionProvider.AddListener<NotificationsRequested>(handle);
			sessionProvider.AddListener<Notification>(handle);
		}

		private void assertInitialized()
		{
			if (!Initialized) throw new InvalidOperationException("Notifications not initialized!");
		}

		protected virtual void postHandle(NotificationsRequested evt)
		{
		}

		public void Request()
		{
			// The loading flag keeps repeated calls from sending a second request while one is
			// outstanding.
			if (!Initialized && !loading)
			{
				sessionProvider.Write(new GetNotifications());
				loading = true;
			}
		}

		public void Acknowledge(Notification notice)
		{
			assertInitialized();
			// Only a notification actually in the list is acknowledged; its ID stays in
			// processedNotifications, so a repeat of it is not shown again.
			if (writableAll.Remove(notice))
			{
				sessionProvider.Write(new AcknowledgeNotification(notice.NotificationID));
				markDirty();
			}
		}

		public void AcknowledgeAll()
		{
			assertInitialized();
			if (writableAll.Count > 0)
			{
				writableAll.Clear();
				sessionProvider.WriteSimpleMessage("AcknowledgeAllNotifications");
				markDirty();
			}
		}

		private bool addNotification(Notification notice)
		{
			var ret = false;

			// Auto-acknowledged notices are not recorded in processedNotifications, so a repeat is
			// acknowledged again rather than warned about.
			if (autoAcknowledge(notice)) sessionProvider.Write(new AcknowledgeNotification(notice.NotificationID));
			else if (!processedNotifications.Contains(notice.NotificationID))
			{
				processedNotifications.Add(notice.NotificationID);
				writableAll.Add(notice);
				ret = true;
			}
			else UnityEngine.Debug.LogWarning(string.Format("Got message twice: {0}, {1}", notice.NotificationID, notice.NotificationType));

			return ret;
		}

		private void handle(NotificationsRequested evt)
		{
			if (evt.NotificationList != null)
				foreach (Notification notice in evt.NotificationList)
			{
				addNotification(notice);
			}

			// Set only after the list is filled, and postHandle runs last, so subclasses see the
			// complete initial state.
			Initialized = true;
			loading = false;
			markDirty();
			postHandle(evt);
		}

		private void handle(Notification notice)
		{
			// Pushed notices that arrive before the initial list has been handled are ignored.
			if (Initialized)
			{
				if (addNotification(notice)) markDirty();
			}
		}

		private void handle(SessionProvider.Disconnected evt)
		{
			// Clearing processedNotifications lets the same IDs be shown again after reconnecting.
			writableAll.Clear();
			processedNotifications.Clear();
			loading = false;
			Initialized = false;
			markDirty();
		}

		public static bool ALWAYS_AUTO_ACKNOWLEDGE(Notification notice)
		{
			return true;
		}

		public static bool NEVER_AUTO_ACKNOWLEDGE(Notification notice)
		{
			return false;
		}

		private bool loading;
		private readonly SessionProvider sessionProvider;
		private readonly List<Notification> writableAll;
		private readonly HashSet<NotificationID> processedNotifications;
		private readonly ReadOnlyCollection<Notification> readonlyAll;
		private readonly Predicate<Notification> autoAcknowledge;
	}
}
