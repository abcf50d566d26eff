/*
 * Gives currency ids and debug names. Rmt is fixed at Int32.MinValue, while the other ids are the
 * keys of attributes read on each access.
 */
using System;

namespace hydra.enums
{
	public static class CurrencyNames
	{
		public static int Rmt { get { return Int32.MinValue; } }
		public static int Gold { get { return attributes.HydraAttributes.GoldCurrency.Key; } }
		public static int Tickets { get { return attributes.HydraAttributes.ArenaTicket.Key; } }
		public static int SoulGems { get { return attributes.HydraAttributes.SoulGemsCurrency.Key; } }

		/// <summary>
		/// Compares in order and returns the first matching name, or "INVALID CURRENCY" when none
		/// matches.
		/// </summary>
		public static string DebugName(int currency)
		{
			if (currency == Rmt) return "RMT";
			if (currency == Gold) return "Gold";
			if (currency == Tickets) return "Tickets";
			if (currency == SoulGems) return "Soul Gems";

			return "INVALID CURRENCY";
		}
	}
}
