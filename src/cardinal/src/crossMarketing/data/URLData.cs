/*
 * Data component holding a URL string; unlike PromoCodeData, it accepts null.
 */
using solnerex.core.data.composition;
using UnityEngine.Events;

namespace cardinal.src.crossMarketing.data {
	public class URLData : DataComponent {
		public readonly string URL;

		public URLData(string url) {
			URL = url;
		}
	}
}
