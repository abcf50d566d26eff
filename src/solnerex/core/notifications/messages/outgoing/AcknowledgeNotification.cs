/*
 * Outgoing message telling the server that one notification is acknowledged; its ID is serialized
 * under "notificationID" and is fixed at construction.
 */
using core.data.JSON;
using JsonFx.Json;
using solnerex.core.wargServer;

namespace solnerex.core.notifications.messages.outgoing
{
	[SolnerexJsonMessage(false)]
	public class AcknowledgeNotification : NetworkMessageEvent
	{
		public AcknowledgeNotification(NotificationID notificationID)
		{
			this.NotificationID = notificationID;
		}

		[JsonName("notificationID")] public readonly NotificationID NotificationID;
	}
}
