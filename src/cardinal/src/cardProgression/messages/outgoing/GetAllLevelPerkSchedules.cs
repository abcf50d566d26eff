/*
 * Outgoing unthrottled network message with no fields; its type alone is the payload.
 */
using core.data.JSON;

namespace cardinal.src.cardProgression.messages.outgoing {
	[SolnerexJsonMessage(throttled: false)]
	public class GetAllLevelPerkSchedules : NetworkMessageEvent {}
}
