/*
 * Outgoing JSON message with no fields, asking the server for a guild update.
 */
using solnerex.core.commerce.messages.incoming;
using core.data.JSON;

namespace hydra.dailyGoals.messages.outgoing
{
	[SolnerexJsonMessage]
	public class RequestGuildUpdate : NetworkMessageEvent {}
}
