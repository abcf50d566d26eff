using System.Collections.Generic;

namespace solnerex.core.settings.playerPrefs
{
    /// <summary>
    /// A pref kept per account: the storage key is formatted by the account formatter, and when
    /// that key changes (another account) the cached value is dropped and read again.
    /// </summary>
    public class AccountPrefSetting<T> : PrefSetting<T>
    {
        private readonly string key;
        private readonly IAccountPrefFormatter formatter;
        private string lastStorageKey;

        public AccountPrefSetting(string key, T defaultValue, Load load, Store store, DeleteKey deleteKey, IAccountPrefFormatter formatter, IEqualityComparer<T> comparer)
            : base(key, defaultValue, load, store, deleteKey, comparer)
        {
            this.key = key;
            this.formatter = formatter;
        }

        /// <summary>
        /// Without a formatter the bare key is used.
        /// </summary>
        protected override string storageKey
        {
            get { return formatter != null ? formatter.AccountPrefKey(key) : key; }
        }

        private void followAccount()
        {
            string current = storageKey;
            if (lastStorageKey != null && lastStorageKey != current)
            {
                clearCache();
            }
            lastStorageKey = current;
        }

        public override T Get()
        {
            followAccount();
            return base.Get();
        }

        public override ulong Version
        {
            get
            {
                followAccount();
                return base.Version + (formatter != null ? formatter.Version : 0);
            }
        }
    }
}
