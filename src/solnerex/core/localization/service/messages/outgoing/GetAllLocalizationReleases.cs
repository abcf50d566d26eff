/*
 * Outgoing request that sends a locale string and a string-to-string checksum map, which
 * LocalizationProvider fills from the repository.
 */
using System;
using System.Collections.Generic;

using JsonFx.Json;
using core.data.JSON;

namespace solnerex.core.localization.service.messages.outgoing
{
	[SolnerexJsonMessage(false)]
	public class GetAllLocalizationReleases
	{
		[JsonName("locale")]
		public String Locale;

		[JsonName("keyedChecksums")]
		public Dictionary<String, String> KeyedChecksums;
	}
}
