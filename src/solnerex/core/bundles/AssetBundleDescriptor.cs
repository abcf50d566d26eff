/*
 * Serializable data types that describe an asset bundle: its name, its assets, a version listing
 * per platform and locale, and precached alternate versions. The locale strings in the listings
 * are parsed into TextLocalization.Locale on first access and cached. Fields marked NonSerialized
 * hold runtime-only state: a locale and two path maps. The lookup methods search the listing or
 * precached arrays by parsed locale.
 */
using solnerex.core.bundles;
using System;
using System.Collections.Generic;
using System.Linq;

namespace solnerex.core.bundles
{
    [Serializable]
    public class Asset
    {
        public string name;
    }

    [Serializable]
    public class AssetBundleDescriptorV3 : IAssetBundle
    {
        public string name;
        public Asset[] assets;
        public ListingPlatformVersioning[] versionings;
        public PrecachedPlatformVersioning[] precached;
        public long timesensitive;
        [NonSerialized]
        public TextLocalization.Locale Locale;
        [NonSerialized]
        public string pathMap = string.Empty;
        [NonSerialized]
        public string alt_pathMap = string.Empty;

        /// <summary>
        /// Scans the precached entries in order and returns the alt_version of the first whose
        /// locale matches. Returns -1 when precached is null or nothing matches.
        /// </summary>
        public int GetAltVersionForLocale(TextLocalization.Locale locale)
        {
            if (precached != null)
            {
                PrecachedPlatformVersioning[] array = precached;
                for (int i = 0; i < array.Length; i++)
                {
                    PrecachedPlatformVersioning ppv = array[i];
                    if (ppv.Alt_Locale == locale)
                    {
                        return ppv.alt_version;
                    }
                }
            }
            return -1;
        }

        public bool HasLocale(TextLocalization.Locale locale)
        {
            return versionings.Any((ListingPlatformVersioning x) => x.Locale == locale);
        }

        public PrecachedPlatformVersioning GetPrecachedPlatformVersioning(TextLocalization.Locale locale)
        {
            // SingleOrDefault returns null when no precached entry matches and throws if more than
            // one does.
            return precached.SingleOrDefault((PrecachedPlatformVersioning x) => x.Alt_Locale == locale);
        }

        public ListingPlatformVersioning GetListingPlatformVersioning(TextLocalization.Locale locale)
        {
            // Single throws unless exactly one listing has the locale, so calling HasLocale first
            // avoids the missing case.
            return versionings.Single((ListingPlatformVersioning x) => x.Locale == locale);
        }
        
        public IList<string> GetLocales()
        {
            // Returns the raw locale strings as serialized, not parsed Locale values.
            return versionings.Select((ListingPlatformVersioning x) => x.locale).ToList();
        }

        /// <summary>
        /// The explicit interface member exposes the serialized array as a sequence to IAssetBundle
        /// callers.
        /// </summary>
        IEnumerable<ListingPlatformVersioning> IAssetBundle.versionings
        {
            get
            {
                return versionings;
            }
        }

        public string Name
        {
            get
            {
                return name;
            }
        }
    }

    [Serializable]
    public class ListingPlatformVersioning
    {
        public string platform;
        public string locale;
        public int version;
        public uint CRC;
        /// <summary>
        /// A default of -1 matches the not-found value that GetAltVersionForLocale returns.
        /// </summary>
        public int alt_version = -1;

        /// <summary>
        /// Null until Locale is first read; after that it holds the parsed value.
        /// </summary>
        private TextLocalization.Locale? _locale = null;
        public TextLocalization.Locale Locale
        {
            get
            {
                // Parsing happens only once, so a later change to the locale string is not
                // reflected.
                if(_locale == null)
                {
                    _locale = EnumUtil.Parse<TextLocalization.Locale>(locale);
                }
                return _locale.Value;
            }
        }

        public override string ToString()
        {
            return string.Format("platform {0}, locale{1}, version {2}, alt_version {3}", this.platform, locale, version, alt_version);
        }
    }

    [Serializable]
    public class PrecachedPlatformVersioning
    {
        public string alt_locale;
        public string alt_platform;
        public int alt_version;
        private TextLocalization.Locale? _alt_locale;
        public TextLocalization.Locale Alt_Locale
        {
            get
            {
                // Same lazy parse-once caching as ListingPlatformVersioning.Locale.
                if (_alt_locale == null)
                {
                    _alt_locale = EnumUtil.Parse<TextLocalization.Locale>(alt_locale);
                }
                return _alt_locale.Value;
            }
        }
    }
}
