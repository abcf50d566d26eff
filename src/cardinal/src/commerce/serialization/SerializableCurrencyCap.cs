/*
 * JSON-mapped currency cap record with a currency id plus hardLimit and messageAt values.
 */
namespace cardinal.src.commerce.serialization {
	public class SerializableCurrencyCap {
		[JsonFx.Json.JsonName("currency")] public int Currency;
		[JsonFx.Json.JsonName("hardLimit")] public int HardLimit;
		[JsonFx.Json.JsonName("messageAt")] public int MessageAt;

		public SerializableCurrencyCap() {
		}
	}
}
