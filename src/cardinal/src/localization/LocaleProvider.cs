/*
 * Decides which locale the client uses and formats times, numbers and timespans for it. After
 * Initialize, Locale resolves in this order: a supported command-line locale, a supported locale
 * from the Prefs.Locale setting, the saved player preference, then a default taken from the system
 * locale or en_US. A forced command-line locale also blocks changes to the saved preference.
 * Locale, CultureInfo, LocaleChangeAllowed, the formatting methods and the preference methods
 * throw until Initialize has run.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using cardinal.preferences;
using solnerex.core;
using solnerex.core.localization;
using solnerex.core.settings.config.definitions;
using solnerex.core.settings.playerPrefs;
using solnerex.core.settings.playerPrefs.definitions;
using solnerex.core.wargServer;
using UnityEngine;

namespace cardinal.src.localization
{
    public class LocaleProvider : MonoBehaviour
    {
        public bool Initialized { get; private set; }

        public TextLocalization.Locale Locale
        {
            get
            {
                assertInitialized();

                // Each ?? falls through only when the earlier source is null. The preference is
                // queried on every access, so a saved change takes effect unless a forced or
                // configured locale wins.
                return forcedLocale
                       ?? config
                       ?? preference.Get().Get()
                       ?? defaultLocale;
            }
        }

        public const TextLocalization.Locale DEFAULT_LOCALE = TextLocalization.Locale.en_US;

        /// <summary>
        /// List order sets priority: TwoDigitISOToLocale returns the first locale whose name starts
        /// with the given two letters.
        /// </summary>
        private static readonly ReadOnlyCollection<TextLocalization.Locale> supportedLocalesOrderedByPriority;
        static LocaleProvider()
        {
            List<TextLocalization.Locale> supported = new List<TextLocalization.Locale>();

            supported.Add(TextLocalization.Locale.ko_KR);    // KR Korean
            supported.Add(DEFAULT_LOCALE);                  // US English
            supported.Add(TextLocalization.Locale.ja_JP);    // JP Japanese
            supported.Add(TextLocalization.Locale.es_419);   // LA Spanish
            supported.Add(TextLocalization.Locale.pt_BR);    // BR Portuguese
            supported.Add(TextLocalization.Locale.tr_TR);    // TR Turkish
            supported.Add(TextLocalization.Locale.zh_TW);    // TW Taiwanese

            supported.Add(TextLocalization.Locale.de_DE);    // DE German
            supported.Add(TextLocalization.Locale.vi_VI);    // VI Vietnamese

            supportedLocalesOrderedByPriority = supported.AsReadOnly();
        }

        public IEnumerable<TextLocalization.Locale> SupportedLocales()
        {
            return supportedLocalesOrderedByPriority;
        }

        public bool IsSupported(TextLocalization.Locale locale)
        {
            return locale == DEFAULT_LOCALE || supportedLocalesOrderedByPriority.Contains(locale);
        }

        public static TextLocalization.Locale? TwoDigitISOToLocale(string key)
        {
            if (key == null || key.Length != 2)
            {
                return null;
            }
            foreach (var locale in supportedLocalesOrderedByPriority)
            {
                // Compares the first two letters of the enum name, ignoring case, so "PT" matches
                // pt_BR. Keys of any other length give null.
                if (string.Equals(key, EnumUtil.GetName(locale).Substring(0, 2), StringComparison.InvariantCultureIgnoreCase))
                {
                    return locale;
                }
            }
            return null;
        }

        private NullableEnumPrefDefinition<TextLocalization.Locale> preference;
        private TextLocalization.Locale? forcedLocale;
        private TextLocalization.Locale? cachedCultureLocale;
        private CultureInfo _cultureInfo;

        public bool LocaleChangeAllowed
        {
            get
            {
                assertInitialized();
                return !forcedLocale.HasValue;
            }
        }

        private TextLocalization.Locale defaultLocale;

        public CultureInfo CultureInfo
        {
            get
            {
                assertInitialized();

                var locale = Locale;
                // The CultureInfo is rebuilt only when the resolved locale differs from the one it
                // was built for.
                if (cachedCultureLocale != locale || !cachedCultureLocale.HasValue)
                {
                    cachedCultureLocale = locale;
                    _cultureInfo = TextLocalization.ToCultureInfo(locale);
                }
                return _cultureInfo;
            }
        }

        public string LocalizeTime(WargTime time, string format)
        {
            return time.ToString(format, CultureInfo);
        }

        public string LocalizeNumberFormat(int value)
        {
            // Groups thousands with the culture's separator, so 1234567 gives "1,234,567" for
            // en_US. Non-breaking spaces that some cultures use as separators become plain spaces.
            return string.Format(CultureInfo, "{0:#,#0}", value).Replace("\u00A0", " ");
        }

        public string LocalizeTimespanGeneralShort(TimeSpan timespan)
        {
            //Formatting timespans is supported in mono as of 2014 (efdcdf6)
            //https://github.com/mono/mono/pull/1114
            return string.Format(CultureInfo, "{0:g}", timespan).Replace("\u00A0", " "); //nbsp
        }

        private TextLocalization.Locale? config
        {
            get
            {
                TextLocalization.Locale loc;
                // An unparsable or unsupported setting yields null, so resolution moves on to the
                // saved preference.
                if (EnumUtil.TryParse((string)Prefs.Locale, out loc) && IsSupported(loc))
                {
                    return loc;
                }
                return null;
            }
        }

        private void assertInitialized()
        {
            if (!Initialized)
            {
                throw new InvalidOperationException("LocaleProvider not initialized!");
            }
        }

        /// <summary>
        /// Saves the default locale as the preference when none is saved yet, so later sessions
        /// keep it. Does nothing when the locale is forced.
        /// </summary>
        public void ConfirmLocale()
        {
            assertInitialized();
            if (LocaleChangeAllowed)
            {
                TextLocalization.Locale? loc = preference.Get().Get();

                if (!loc.HasValue)
                {
                    SetPreference(defaultLocale);
                }
            }
        }

        /// <summary>
        /// Throws when a command-line locale is forced or the locale is unsupported, so this method
        /// saves only supported locales.
        /// </summary>
        public void SetPreference(TextLocalization.Locale locPref)
        {
            assertInitialized();

            if (!LocaleChangeAllowed)
            {
                throw new InvalidOperationException("LocaleProvider does not allow changing the locale.");
            }
            if (!IsSupported(locPref))
            {
                throw new ArgumentException("Locale is not supported: " + locPref);
            }

            preference.Set(locPref);
        }

        public void Initialize(TextLocalization.Locale? commandLineLocale)
        {
            if (commandLineLocale.HasValue)
            {
                if (IsSupported(commandLineLocale.Value))
                {
                    forcedLocale = commandLineLocale;
                }
                else
                {
                    // An unsupported command-line locale is ignored with an error instead of being
                    // forced.
                    forcedLocale = null;
                    Debug.LogErrorFormat("CommandLine Locale {0} not supported!", commandLineLocale.Value);
                }
            }

            // The default is the forced locale when there is one. Otherwise it is the system
            // locale, falling back to en_US if that is unsupported.
            defaultLocale = forcedLocale ?? TextLocalization.SystemLocale;
            if (!IsSupported(defaultLocale)) // In case system Locale is unsupported.
            {
                defaultLocale = DEFAULT_LOCALE;
            }

            // The preference is stored under "SavedLocale" in the current settings namespace.
            preference = new NullableEnumPrefDefinition<TextLocalization.Locale>("SavedLocale", false,
                Prefs.SettingNamespace.Get());

            // Set last, so the guarded members stay unusable until the default and the preference
            // exist.
            Initialized = true;
        }

        public static LocaleProvider Find()
        {
            return Finder.FindOrThrow<LocaleProvider>();
        }
    }
}
