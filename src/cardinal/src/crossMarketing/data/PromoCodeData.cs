/*
 * Data component holding a promo code; the constructor throws on null, so Code is never null.
 */
using System;
using solnerex.core.data.composition;
using UnityEngine.Events;

namespace cardinal.src.crossMarketing.data {
	public class PromoCodeData : DataComponent {
		public readonly string Code;

		public PromoCodeData(string code) {
			if (code == null)
				throw new ArgumentNullException("code");
			Code = code;
		}
	}
}
