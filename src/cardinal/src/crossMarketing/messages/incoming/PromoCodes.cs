/*
 * Server message carrying the complete promo code list, which replaces everything the provider
 * held.
 */
using System.Collections.Generic;
using cardinal.src.crossMarketing.data;
using core.data.JSON;

namespace cardinal.src.crossMarketing.messages.incoming {
	[SolnerexJsonMessage(false)]
	public class PromoCodes : NetworkMessageEvent {
		[JsonFx.Json.JsonName("codes")] public List<PromoCode> Codes;
	}
}
