/*
 * Incoming network message carrying a locale, releases keyed by string, and a version string that
 * LocalizationProvider keeps as its Version.
 */
using System;
using System.Collections.Generic;

using JsonFx.Json;
using core.data.JSON;

namespace solnerex.core.localization.service.messages.incoming
{
    [SolnerexJsonMessage(false)]
    public class AllLocalizationReleases : NetworkMessageEvent
    {
        [JsonName("locale")]
        public String Locale;

        [JsonName("releases")]
        public Dictionary<string, LocalizationRelease> Releases;

        [JsonName("version")]
        public String Version;
    }
}
