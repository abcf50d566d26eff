/*
 * Outgoing message with no fields that asks the server for the pending notifications.
 */
using core.data;
using core.data.JSON;
using solnerex.core.wargServer;


namespace solnerex.core.notifications.messages.outgoing
{
	[SolnerexJsonMessage(false)]
	public class GetNotifications : NetworkMessageEvent {}
}
