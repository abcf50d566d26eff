/*
 * Stores an optional server time in per-account player prefs by turning it into a decimal string
 * of milliseconds and back. createSetting wires the static tryGet and set below into an
 * AccountPrefSetting, together with key deletion, the account key formatter and default equality
 * for nullable times.
 */
using System.Collections.Generic;
using solnerex.core.settings.playerPrefs;
using solnerex.core.settings.playerPrefs.definitions;
using solnerex.core.wargServer;

namespace cardinal.preferences
{
    /// <summary>
    /// A per-account player preference holding a server time, or null when none was stored.
    /// Kept as the time's milliseconds written out as a string.
    /// </summary>
    public class WargTimePrefDefinition : PrefDefinition<WargTime?>
    {
        public WargTimePrefDefinition(string key)
            : base(key, true, null)
        {
        }

        protected override PrefSetting<WargTime?> createSetting()
        {
            return new AccountPrefSetting<WargTime?>(Key, Default, tryGet, set, PrefStorage.DeleteKey,
                SimpleSettings.AccountPrefFormatter, EqualityComparer<WargTime?>.Default);
        }

        private static bool tryGet(string key, out WargTime? value)
        {
            string text;
            long milliseconds;
            // A missing key and text that is not a whole number, such as "abc", are treated alike:
            // false and null, so unreadable data reads as no stored time.
            if (!PrefStorage.TryGetString(key, out text) || !long.TryParse(text, out milliseconds))
            {
                value = null;
                return false;
            }

            // For example, stored text "12345" parses to 12345 and becomes
            // WargTime.FromMilliseconds(12345).
            value = WargTime.FromMilliseconds(milliseconds);
            return true;
        }

        private static void set(string key, WargTime? value)
        {
            // Writing null deletes the key instead of storing text, so a later tryGet finds no key
            // and reports false.
            if (value == null)
            {
                PrefStorage.DeleteKey(key);
                return;
            }

            // The milliseconds are written as a plain long, which is the form long.TryParse in
            // tryGet reads back.
            PrefStorage.SetString(key, value.Value.milliseconds.ToString());
        }
    }
}
