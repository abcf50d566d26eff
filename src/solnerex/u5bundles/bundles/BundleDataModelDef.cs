/*
 * Serializable data classes: an asset with the names of its dependencies, and a version record for
 * one platform and locale of a bundle listing.
 */
using System;
using solnerex.core;

namespace solnerex.u5bundles.bundles
{
    [Serializable]
    public class Asset
    {
        public string name;
        public string[] dependencies;
    }

    [Serializable]
    public class ListingPlatformVersioning
    {
        public string platform;
        public string locale;
        public int version;
        public int alt_version = -1;
        public uint CRC;
        public string hash;

        private TextLocalization.Locale? _locale;

        /// <summary>
        /// Parses the locale string on first access and caches the result in _locale, so later
        /// changes to the locale field are not picked up. Parse failures are left to
        /// EnumUtil.Parse.
        /// </summary>
        public TextLocalization.Locale Locale
        {
            get
            {
                if(_locale == null)
                {
                    _locale = EnumUtil.Parse<TextLocalization.Locale>(locale);
                }
                return _locale.Value;
            }
        }

        public override string ToString()
        {
            return string.Format("platform {0}, locale{1}, version {2}, alt_version {3}", platform, locale, version, alt_version);
        }
    }
}
