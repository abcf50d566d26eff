/*
 * Builds per-account preference keys by suffixing the current account ID once an account provider
 * is found and initialized; otherwise keys pass through unchanged.
 */
using solnerex.core.account;

namespace solnerex.core.settings.playerPrefs
{

    /// <summary>
    /// Appends the account id as '{key}.{accountid}' when initialized
    /// </summary>

    public class AccountPrefFormatter : IAccountPrefFormatter
    {
        /// <summary>
        /// Looked up through Finder on every access, so it can be null and can change between
        /// calls.
        /// </summary>
        private AccountProvider accountProvider
        {
            get
            {
                AccountProvider p;
                Finder.TryFind(out p);
                return p;
            }
        }

        

        public string AccountPrefKey(string baseKey)
        {
            // E.g. base key "volume" becomes "volume." followed by the account ID's string form;
            // before initialization "volume" is returned as is.
            return Initialized ? string.Format("{0}.{1}", baseKey, accountProvider.Account.AccountID) : baseKey;
        }

        public bool Initialized
        {
            get
            {
                return accountProvider != null && accountProvider.Initialized;
            }
        }

        public ulong Version
        {
            get
            {
                // Reports 0 while no provider can be found.
                return accountProvider != null ? accountProvider.Version : 0;
            }
        }
    }
}
