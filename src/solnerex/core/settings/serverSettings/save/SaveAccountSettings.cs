/*
 * Command that writes a full set of account settings to the server and reports whether the
 * account's data ends up matching. It first compares the current data with the requested map and
 * finishes at once when they match. Otherwise it sends the request, waits for the data version to
 * change or the account to become uninitialized, and compares again.
 */
using System.Collections.Generic;
using System.Linq;
using solnerex.core.account;
using solnerex.core.account.messages.outgoing;
using solnerex.core.commands;
using solnerex.core.data.providers;
using solnerex.core.session;

namespace solnerex.core.settings.serverSettings.save
{
    public class SaveAccountSettings : Command
    {
        private readonly AccountProvider accountProvider;
        private readonly Dictionary<int, int> newValue;

        public SaveAccountSettings(AccountProvider accountProvider, IDictionary<int, int> newValue)
        {
            this.accountProvider = accountProvider;
            // Copied, so later changes to the caller's dictionary do not alter the request.
            this.newValue = new Dictionary<int, int>(newValue, IntComparer.Comparer);
        }

        public bool Success { get; private set; }

        private static bool matches(IDictionary<int, int> a, IDictionary<int, int> b)
        {
            // Equal counts plus no pair of a missing from b means the same keys with the same
            // values; e.g. {1:5} and {1:6} fail because (1,5) is left over.
            return a.Count == b.Count && (a.Except(b)).Any() == false;
        }

        // noop if already in this state.
        // otherwise initiates a roundtrip
        protected override System.Collections.IEnumerator execute()
        {
            ServerSettingsData data;
            accountProvider.Account.GetOne(out data);
            var temp = new Dictionary<int, int>(IntComparer.Comparer);
            data.GetAll(temp);
            if (matches(temp, newValue))
            {
                Success = true;
                yield break;
            }
            var session = DataProvider.Get<SessionProvider>();
            // The data version is remembered before writing, so any update, including the reply to
            // this write, ends the wait.
            var cachedData = data.Version;
            session.Write(new SetAccountSettings(newValue));
            // Also stops waiting when the account is no longer initialized, since this account's
            // data may never update again.
            while (accountProvider.Initialized && cachedData == data.Version)
            {
                yield return null;
            }

            if (accountProvider.Initialized == false)
            {
                // main account switch => hopefully the pending request failed
                yield break;
            }

            temp.Clear();
            data.GetAll(temp);

            // Success is only true when the refreshed data equals the requested map exactly.
            Success = matches(temp, newValue);
        }
    }
}
