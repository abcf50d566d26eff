/*
 * Defines a pref for an enum T that is stored as the enum's int through PrefStorage. createSetting
 * builds an AccountPrefSetting, whose key follows the current account, when the definition is an
 * account setting, and otherwise a plain PrefSetting with the namespace setting. Both variants
 * share tryGetEnum and setEnum for reading and writing. UserPref makes account settings and
 * SystemPref makes system settings.
 */
using System;
using System.Collections.Generic;

namespace solnerex.core.settings.playerPrefs.definitions
{
    /// <summary>
    /// PlayerPref wrapper for enum values, stored as the enum's integer value.
    /// </summary>
    public class EnumPrefDefinition<T> : PrefDefinition<T> where T : struct
    {
        public EnumPrefDefinition(string key, bool isAccountSetting, T defaultValue, ISetting<string> namespaceSetting = null)
            : base(key, isAccountSetting, defaultValue, namespaceSetting: namespaceSetting)
        {
        }

        protected override PrefSetting<T> createSetting()
        {
            if (IsAccountSetting)
            {
                // The account variant is not given namespaceSetting; its key comes from the
                // account formatter instead.
                return new AccountPrefSetting<T>(Key, Default, tryGetEnum, setEnum, PrefStorage.DeleteKey,
                    SimpleSettings.AccountPrefFormatter, EqualityComparer<T>.Default);
            }

            return new PrefSetting<T>(Key, Default, tryGetEnum, setEnum, PrefStorage.DeleteKey,
                EqualityComparer<T>.Default, namespaceSetting);
        }

        /// <summary>
        /// A missing key, or a stored int that is no value of T, reads as absent.
        /// </summary>
        private static bool tryGetEnum(string key, out T value)
        {
            int intValue;
            // Example: for an enum {A=0, B=1}, a stored 1 reads as B, and a stored 5 reads as
            // absent.
            if (!PrefStorage.TryGetInt(key, out intValue) || !Enum.IsDefined(typeof(T), intValue))
            {
                value = default(T);
                return false;
            }

            value = (T)Enum.ToObject(typeof(T), intValue);
            return true;
        }

        private static void setEnum(string key, T value)
        {
            // Convert.ToInt32 takes the enum's numeric value.
            PrefStorage.SetInt(key, Convert.ToInt32(value));
        }

        public static EnumPrefDefinition<T> UserPref(string key, T defaultValue, ISetting<string> namespaceSetting = null)
        {
            // A user pref is stored per account.
            return new EnumPrefDefinition<T>(key, true, defaultValue, namespaceSetting);
        }

        public static EnumPrefDefinition<T> SystemPref(string key, T defaultValue, ISetting<string> namespaceSetting = null)
        {
            return new EnumPrefDefinition<T>(key, false, defaultValue, namespaceSetting);
        }
    }
}
