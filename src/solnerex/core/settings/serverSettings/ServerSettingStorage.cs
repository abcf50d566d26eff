/*
 * Holds the current account's server settings for the scene and collects pending saves. Start
 * looks up the account provider, then calls the subclass's start. Reads go through getData, which
 * gives null until the provider is initialized. In that case Get reports false with 0 and GetAll
 * leaves the map unchanged. Save only enqueues a request, and a subclass later empties the queue
 * with drainQueue.
 */
using System.Collections.Generic;
using solnerex.core.account;
using solnerex.core.data.providers;
using UnityEngine;

namespace solnerex.core.settings.serverSettings
{
    /// <summary>
    /// Scene access to the current account's server settings: reads come from the account's
    /// ServerSettingsData, and save requests queue here until a subclass sends them.
    /// </summary>
    public abstract class ServerSettingStorage : MonoBehaviour
    {
        protected AccountProvider accountProvider;

        private readonly Queue<save.SaveRequest> pending = new Queue<save.SaveRequest>();

        private void Start()
        {
            // The provider is set before start() runs, so a subclass's start can already use it.
            DataProvider.Get(out accountProvider);
            start();
        }

        protected abstract void start();

        protected int PendingSaves
        {
            get { return pending.Count; }
        }

        /// <summary>
        /// Null while no account is signed in.
        /// </summary>
        public AccountID GetAccountID()
        {
            return accountProvider != null && accountProvider.Initialized ? accountProvider.Account.AccountID : null;
        }

        public bool Get(int key, out int value)
        {
            ServerSettingsData data = getData();
            if (data == null)
            {
                value = 0;
                return false;
            }

            return data.TryGetValue(key, out value);
        }

        public void GetAll(IDictionary<int, int> map)
        {
            ServerSettingsData data = getData();
            if (data != null)
            {
                data.GetAll(map);
            }
        }

        public void Save(save.SaveRequest request)
        {
            // Requests are not merged, so the same request saved twice is queued twice.
            pending.Enqueue(request);
        }

        /// <summary>
        /// Moves every queued request, in order, into requests.
        /// </summary>
        protected void drainQueue(List<save.SaveRequest> requests)
        {
            while (pending.Count > 0)
            {
                // Requests keep their saving order and are appended after whatever the list
                // already holds. For example, saves A then B added to [X] give [X, A, B].
                requests.Add(pending.Dequeue());
            }
        }

        private ServerSettingsData getData()
        {
            if (accountProvider == null || !accountProvider.Initialized)
            {
                return null;
            }

            ServerSettingsData data;
            accountProvider.Account.GetOne(out data);
            return data;
        }

        public static ServerSettingStorage Find()
        {
            return Finder.FindOrThrow<ServerSettingStorage>();
        }
    }
}
