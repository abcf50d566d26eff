/*
 * Points the currency cap warning at the SoulGems currency; nothing else changes.
 */
using solnerex.core.collection;
using hydra.enums;
using UnityEngine;

namespace cardinal.src.commerce {
	public class SoulGemCapWarning : CurrencyCapWarning {
		public SoulGemCapWarning() {
		}

		protected override int currencyName {
			get { return CurrencyNames.SoulGems; }
		}
	}
}
