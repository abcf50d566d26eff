/*
 * Localization processor that replaces every occurrence of a fixed marker with another string in
 * each entry value of every release.
 */
using System;
using System.Collections.Generic;

namespace solnerex.core.localization.service {
	/// <summary>
	/// A simple ILocalizationProcessor implementation that replaces cultural markers in localized strings.
	/// </summary>
	public class StringReplacer : ILocalizationProcessor {
		public readonly string From;
		public readonly string To;

		public StringReplacer(string from, string to) {
			// An empty From is rejected because String.Replace throws on an empty search string. A
			// null To becomes empty, which simply removes the marker.
			if (String.IsNullOrEmpty(from))
				throw new ArgumentException("From string can't be null or empty.");
			From = from;
			To = to ?? String.Empty;
		}
		#region ILocalizationProcessor
		void ILocalizationProcessor.Process(IDictionary<string, LocalizationRelease> map) {
			foreach (var kvp in map) {
				foreach (var local in kvp.Value.LocalizationList)
					local.Value = local.Value.Replace(From, To);
			}
		}
		#endregion ILocalizationProcessor
	}
}
