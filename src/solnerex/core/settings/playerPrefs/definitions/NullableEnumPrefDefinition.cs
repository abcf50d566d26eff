/*
 * Stores an optional enum preference as an integer, with null meaning the key is absent.
 * createSetting picks an account-scoped setting or a plain one, and both use the same read and
 * write functions and comparer. Reads fail, and so yield null, when the key is missing or its
 * integer is rejected by EnumUtil. Writing null deletes the key instead of storing a value.
 */
using System;
using System.Collections.Generic;

namespace solnerex.core.settings.playerPrefs.definitions
{
    public class NullableEnumPrefDefinition<T> : PrefDefinition<T?> where T : struct
    {
        /// <summary>
        /// Two values are equal when both are null, or when both have values that convert to the
        /// same integer.
        /// </summary>
        private class Comparer : IEqualityComparer<T?>
        {
            public bool Equals(T? x, T? y)
            {
                if (x.HasValue != y.HasValue)
                {
                    return false;
                }

                return x.HasValue ? Convert.ToInt32(x.Value).Equals(Convert.ToInt32(y.Value)) : x.HasValue == y.HasValue;
            }

            public int GetHashCode(T? obj)
            {
                return obj.GetHashCode();
            }
        }

        public NullableEnumPrefDefinition(string key, bool isAccountSetting, ISetting<string> namespaceSetting = null)
            : base(key, isAccountSetting, default(T?), namespacePostfix: null, namespaceSetting: namespaceSetting)
        {
        }

        protected override PrefSetting<T?> createSetting()
        {
            // Account settings get their key formatted per account through the shared formatter;
            // system settings use the namespace setting instead.
            if (IsAccountSetting)
            {
                return new AccountPrefSetting<T?>(Key, Default, tryGetEnum, setEnum, PrefStorage.DeleteKey,
                    SimpleSettings.AccountPrefFormatter, new Comparer());
            }

            return new PrefSetting<T?>(Key, Default, tryGetEnum, setEnum, PrefStorage.DeleteKey,
                new Comparer(), namespaceSetting);
        }

        private static bool tryGetEnum(string key, out T? value)
        {
            int intValue;
            T enumValue;
            // Both checks must pass; e.g. an integer not accepted by EnumUtil.TryFromInt for T is
            // reported as missing rather than as a wrong enum.
            if (!PrefStorage.TryGetInt(key, out intValue) || !EnumUtil.TryFromInt<T>(intValue, out enumValue))
            {
                value = null;
                return false;
            }

            value = enumValue;
            return true;
        }

        private static void setEnum(string key, T? value)
        {
            // Null is expressed by removing the key, which tryGetEnum later reads back as null.
            if (value == null)
            {
                PrefStorage.DeleteKey(key);
                return;
            }

            PrefStorage.SetInt(key, Convert.ToInt32(value));
        }

        /// <summary>
        /// UserPref builds an account-scoped definition and SystemPref a global one.
        /// </summary>
        public static NullableEnumPrefDefinition<T> UserPref(string key, T? defaultValue = null, ISetting<string> namespaceSetting = null)
        {
            return new NullableEnumPrefDefinition<T>(key, true, namespaceSetting: namespaceSetting);
        }

        public static NullableEnumPrefDefinition<T> SystemPref(string key, T? defaultValue = null, ISetting<string> namespaceSetting = null)
        {
            return new NullableEnumPrefDefinition<T>(key, false, namespaceSetting: namespaceSetting);
        }
    }
}
