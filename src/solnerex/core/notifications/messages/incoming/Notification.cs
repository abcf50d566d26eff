using core.data.JSON;
using JsonFx.Json;

namespace solnerex.core.notifications.messages.incoming
{
	/// <summary>
	/// One notice from the server, sent alone or in a NotificationsRequested list.
	/// </summary>
	[SolnerexJsonMessage(false)]
	public class Notification : NetworkMessageEvent
	{
		[JsonName("notificationID")]
		public NotificationID NotificationID;

		[JsonName("notificationType")]
		public NotificationTypes NotificationType;

		/// <summary>
		/// The notice's content: a message, typed by its server hint.
		/// </summary>
		[JsonName("payload")]
		public object Payload;

		public NotificationID ID
		{
			get { return NotificationID; }
		}
	}
}
