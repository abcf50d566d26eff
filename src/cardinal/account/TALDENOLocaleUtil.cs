/*
 * Converts a Locale to a two-letter language code from a fixed list, using the first two
 * characters of the locale's enum name and falling back to the first listed code, with a warning,
 * when unsupported.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

using static TextLocalization;

using UnityEngine;

namespace cardinal.account
{
	public static class TALDENOLocaleUtil
	{
		public static ReadOnlyCollection<string> SupportedLanguageCodes = new ReadOnlyCollection<string>(
			new List<string>() {
				"en",
				"es",
				"de",
				"fr",
				"ru",
				"pl",
				"it",
			}
		);

		public static string LocaleToTALDENOLanguage(Locale locale)
		{
			var code = EnumUtil.GetName(locale).Substring(0, 2);

			if (!SupportedLanguageCodes.Contains(code))
			{
				// Index 0 is the default, so keep "en" first.
				code = SupportedLanguageCodes[0];
				Debug.LogWarningFormat("Locale {0} not supported by TALDENO. Defaulting to language {1}", locale, code);
			}

			return code;
		}
	}
}
