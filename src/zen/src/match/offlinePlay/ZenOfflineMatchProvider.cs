using UnityEngine;
using solnerex.core.match;
using solnerex.core.account;

namespace zen.src.match.offlinePlay
{
    public class ZenOfflineMatchProvider : MonoBehaviour
    {
        [SerializeField]
        private ZenOfflineMatch offlineMatch = null;

        /// <summary>
        /// Each call spawns a new copy of the prefab; the prefab itself is never configured.
        /// </summary>
        public void CreateMatch(GameID gameID, AccountID[] humanAccountIDs, string[] humanAccountNames, AccountID[] aiAccountIDs, System.Collections.Generic.Dictionary<string, object> options)
        {
            // With no scene to hold the prefab, a new match object stands in for its copy.
            var match = offlineMatch != null ? Instantiate(offlineMatch.gameObject).GetComponent<ZenOfflineMatch>() : new GameObject("ZenOfflineMatch").AddComponent<ZenOfflineMatch>();
            match.Configure(gameID, humanAccountIDs, humanAccountNames, aiAccountIDs, options);
        }
    }
}
