/*
 * A singles price source that reports itself ready at once and offers nothing. Requests are
 * ignored, both price enumerations are empty, default prices are zero, and the version stays fixed
 * at 1, so its data never appears to change.
 */
using System.Collections.Generic;
using solnerex.core.archetypes;
using solnerex.core.commerce;
using solnerex.core.commerce.singles;
using solnerex.core.data.providers;

namespace cardinal.src.commerce {
	public class ZombieSinglesSource : ISinglesSource {
		public ZombieSinglesSource() {

		}

		public bool Initialized {
			get { return true; }
		}

		public void Request() {
			// does nothing
		}

		public IEnumerable<PriceInfo> GetBuyPrices(ArchetypeID id, uint count) {
			yield break;
		}

		public IEnumerable<PriceInfo> GetSellPrices(ArchetypeID id, uint count) {
			yield break;
		}

		public int GetDefaultBuyPrice(ArchetypeID id) {
			return 0;
		}

		public int GetDefaultSellPrice(ArchetypeID id) {
			return 0;
		}

		public ulong Version {
			get { return 1; }
		}
	}
}
