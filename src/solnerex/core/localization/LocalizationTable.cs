/*
 * Holds localized texts in memory. Outside a transaction, SetPairs writes straight into the live
 * pairs and bumps Version. Between BeginTransaction and EndTransaction, it writes into a pending
 * map, which EndTransaction merges in one step with a single Version bump. Lookups see merged
 * pairs only. Checksums are stored separately, and only Clear empties them along with the texts.
 */
using System.Collections.Generic;

namespace solnerex.core.localization {
	/// <summary>
	/// Localized texts held in memory, filled from key=value files, with the checksum of each
	/// file loaded. Pairs set inside a transaction become visible together when it ends.
	/// </summary>
	public class LocalizationTable : ILocalizer {
		public static readonly LocalizationTable Shared = new LocalizationTable();

		readonly Dictionary<string, string> pairs = new Dictionary<string, string>();
		readonly Dictionary<string, string> pending = new Dictionary<string, string>();
		readonly Dictionary<string, string> checksums = new Dictionary<string, string>();
		bool inTransaction;

		public ulong Version { get; private set; }

		public bool Disabled { get; set; }

		public void Clear() {
			pairs.Clear();
			pending.Clear();
			checksums.Clear();
			Version++;
		}

		public bool TryLocalize(string key, out string text) {
			return pairs.TryGetValue(key, out text);
		}

		/// <summary>
		/// If a transaction is already open, this returns false and changes nothing. The open
		/// transaction lasts until EndTransaction.
		/// </summary>
		public bool BeginTransaction() {
			if (inTransaction)
				return false;
			inTransaction = true;
			return true;
		}

		public void SetPairs(IEnumerable<KeyValuePair<string, string>> newPairs) {
			foreach (KeyValuePair<string, string> pair in newPairs)
				(inTransaction ? pending : pairs)[pair.Key] = pair.Value;
			// Inside a transaction Version is left alone, because EndTransaction bumps it once for
			// the whole batch.
			if (!inTransaction)
				Version++;
		}

		public void EndTransaction() {
			foreach (KeyValuePair<string, string> pair in pending)
				pairs[pair.Key] = pair.Value;
			pending.Clear();
			inTransaction = false;
			Version++;
		}

		public Dictionary<string, string> GetChecksums() {
			// Returns a copy, so a caller changing it does not alter the table.
			return new Dictionary<string, string>(checksums);
		}

		public void SetChecksums(IEnumerable<KeyValuePair<string, string>> newChecksums) {
			foreach (KeyValuePair<string, string> checksum in newChecksums)
				checksums[checksum.Key] = checksum.Value;
		}
	}
}
