/*
 * Abstract base for a price in one currency: subclasses supply the version, display text and
 * affordability, while the base records the currency id and whether it is the Rmt currency.
 */
using System;
using solnerex.core.data.composition;
using solnerex.core.data.providers;
using hydra.enums;

namespace cardinal.src.commerce {
	public abstract class PriceData : IComparable<PriceData>, IVersionedModel {
		public readonly int Currency;
		public readonly bool IsRmt;

		public abstract ulong Version { get; }
		public abstract string DisplayPrice { get; }
		public abstract bool CanAfford { get; }

		protected PriceData(int currency) {
			Currency = currency;
			IsRmt = currency == CurrencyNames.Rmt;
		}

		public int CompareTo(PriceData other) {
			// Sorts by currency id, highest first: with this at 5 and other at 2, the result is 2
			// - 5 = -3, so this price comes first.
			return other.Currency - Currency;
		}

		public override string ToString() {
			return DisplayPrice + " " + CurrencyNames.DebugName(Currency);
		}
	}
}
