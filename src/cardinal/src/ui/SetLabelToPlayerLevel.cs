/*
 * Shows the account level in the attached Text, rewriting it only when the level data's version
 * changes.
 */
using cardinal.src.account;
using solnerex.core;
using solnerex.core.account;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace cardinal.src.ui
{
    [RequireComponent(typeof(Text))]
    public class SetLabelToPlayerLevel : MonoBehaviour
    {
        private AccountLevelData levelData;
        /// <summary>
        /// Starts at zero, so data whose Version is still zero is not shown until the version
        /// moves.
        /// </summary>
        ulong cachedLevelVersion;

        void Start()
        {
            levelData = Finder.FindOrThrow<AccountProvider>().Account.GetOne<AccountLevelData>();
        }

        private void Update()
        {
            // Skips every frame when GetOne returned no level data.
            if( levelData != null && levelData.Version != cachedLevelVersion)
            {
                cachedLevelVersion = levelData.Version;
                GetComponent<Text>().text = levelData.Level.ToString();
            }
        }
    }
}
