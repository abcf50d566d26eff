/*
 * Server message carrying one promo code, which the provider merges only after its full list has
 * loaded.
 */
using cardinal.src.crossMarketing.data;
using core.data.JSON;

namespace cardinal.src.crossMarketing.messages.incoming {
	[SolnerexJsonMessage(false)]
	public class NewPromoCode : NetworkMessageEvent {
		[JsonFx.Json.JsonName("code")] public PromoCode Code;
	}
}
