/*
 * Empty outgoing message that asks the server for the promo code list.
 */
using cardinal.src.crossMarketing.data;
using core.data.JSON;

namespace cardinal.src.crossMarketing.messages.outgoing {
	[SolnerexJsonMessage(false)]
	public class GetPromoCodes : NetworkMessageEvent {
	}
}
