/*
 * Server reply to GetNotifications, carrying the pending notifications under the JSON name
 * "notificationList"; the array may be null, which the handler treats as an empty list.
 */
using core.data;
using core.data.JSON;
using JsonFx.Json;
using solnerex.core.wargServer;


namespace solnerex.core.notifications.messages.incoming
{
	[SolnerexJsonMessage(false)]
	public class NotificationsRequested : NetworkMessageEvent
	{
		[JsonName("notificationList")]
		public Notification[] NotificationList;
	}
}
