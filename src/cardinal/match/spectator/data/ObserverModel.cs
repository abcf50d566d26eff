/*
 * Tracks who is watching a match: observer info keyed by account ID, plus whether the local
 * account is itself a spectator. Adding or removing observers skips duplicate or unknown IDs and
 * logs them instead of throwing. Each call marks the versioned model dirty once per batch, even
 * when nothing changed. Username lookups scan every entry.
 */
using System.Collections.Generic;
using cardinal.src.match.spectator.messages.incoming;
using solnerex.core.account;
using UnityEngine;

namespace cardinal.match.spectator.data
{
    public class ObserverModel : VersionedModel
    {
        public Dictionary<AccountID, HydraObserverInfo> Observers = new Dictionary<AccountID, HydraObserverInfo>();
        private AccountID player1ID;
        private AccountID player2ID;

        public ObserverModel(AccountID player1ID, AccountID player2ID)
        {
            this.player1ID = player1ID;
            this.player2ID = player2ID;
            AccountComponent account = AccountProvider.Find().Account;
            // This is decided once, from the current account at construction. Any account that is
            // neither player counts as observing.
            IsObserving = account.AccountID != player1ID && account.AccountID != player2ID;
        }

        public bool IsObserving { get; private set; }

        public bool IsBeingObserved { get { return Observers.Count > 0; } }

        public void AddObservers(IEnumerable<HydraObserverInfo> accounts)
        {
            foreach (var info in accounts)
            {
                if(!Observers.ContainsKey(info.AccountID))
                {
                    Observers.Add(info.AccountID, info);
                }
                else
                {
                    Debug.LogErrorFormat("Failed to add duplicate observer, name: {0} - ID: {1}", info.Username, info.AccountID);
                }
            }
            markDirty();
        }

        public void RemoveObservers(IEnumerable<AccountID> accounts)
        {
            foreach (var id in accounts)
            {
                if(!Observers.Remove(id))
                {
                    Debug.LogErrorFormat("Failed to remove observer {0}, was not in ", id);
                }
            }
            markDirty();
        }

        /// <summary>
        /// The comparison is ordinal and case-insensitive. It returns the first match in dictionary
        /// enumeration order; when nothing matches, observerInfo is null and the method returns
        /// false.
        /// </summary>
        public bool TryFindObserver(string userName, out HydraObserverInfo observerInfo)
        {
            bool hasAccount = false;
            observerInfo = null;
            foreach (var observer in Observers)
            {
                if (userName.Equals(observer.Value.Username, System.StringComparison.OrdinalIgnoreCase))
                {
                    hasAccount = true;
                    observerInfo = observer.Value;
                    break;
                }
            }
            return hasAccount;
        }
    }
}
