/*
 * JSON record pairing a promo code's type with its code text.
 */
using solnerex.core.data.composition;

namespace cardinal.src.crossMarketing.data {
	public class PromoCode {
		[JsonFx.Json.JsonName("codeType")] public string CodeType;
		[JsonFx.Json.JsonName("code")] public string Code;
	}
}
