/*
 * One JSON release: an md5 string plus its list of localized key-value entries.
 */
using System;
using System.Collections.Generic;

using JsonFx.Json;

namespace solnerex.core.localization.service
{
	public class LocalizationRelease
	{
		[JsonName("md5")]
		public String Md5;

		[JsonName("localizationList")]
		public List<Localization> LocalizationList;
	}
}
