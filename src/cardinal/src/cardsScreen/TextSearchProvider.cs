/*
 * Recognises localized search words that get special handling: a set of restricted terms, plus one
 * word each for new and premium items. The token set and both words are rebuilt lazily whenever
 * the localizer instance or its version changes. Only IsRestrictedSearchTerm triggers that
 * rebuild.
 */
using System.Collections.Generic;
using solnerex.core.localization;
using UnityEngine;

namespace cardinal.src.cardsScreen
{
	public class TextSearchProvider :MonoBehaviour
	{
		private const string KEY = "restrictedSearchTerms";
		private const string NEW_KEY = "restrictedSearchTermNew";
		private const string PREMIUM_KEY = "restrictedSearchTermPremium";

		private string localizedNew, localizedPremium;
		private ILocalizer localizer;
		/// <summary>
		/// Reset to 0 when the localizer instance changes, so that the version check that follows
		/// rebuilds the tokens.
		/// </summary>
		private ulong cachedVersion;

		private readonly HashSet<string> tokens = new HashSet<string>();

		public bool IsRestrictedSearchTerm(string s)
		{
			updateTokens();
			return tokens.Contains(s);
		}

		public bool IsNewSearch(string s)
		{
			// Compares against the value from the last rebuild, which is null before
			// IsRestrictedSearchTerm is first called. The stored word is lowercase, so the input
			// must be lowercase to match.
			return s == localizedNew;
		}

		public bool IsPremiumSearch(string s)
		{
			return s == localizedPremium;
		}

		private void updateTokens()
		{
			if (localizer != L.Localizer)
			{
				localizer = L.Localizer;
				cachedVersion = 0;
			}
			if (localizer != null && cachedVersion != localizer.Version)
			{
				cachedVersion = localizer.Version;
				tokens.Clear();
				localizedNew = L.LT(NEW_KEY).ToLower();
				localizedPremium = L.LT(PREMIUM_KEY).ToLower();

				// The restricted list is optional. Without it the set stays empty, and only the
				// new and premium words are refreshed.
				if (L.Has(KEY))
				{
					SearchUtil.AddStringAsSearchTokens(tokens, L.LT(KEY));
				}
			}
		}


	}
}
