/*
 * Hides its child in Awake. Start checks once and shows the child only if an account provider is
 * found and initialized, arena solo is unlocked on the account, and the ShowArenaSoloUnlockAnim
 * preference is true.
 */
using cardinal.preferences;
using cardinal.src.account;
using solnerex.core;
using solnerex.core.account;
using UnityEngine;

namespace cardinal.src.rewards.rendering
{
    public class ArenaTicketRewardTooltip : MonoBehaviour
    {
        [SerializeField] private GameObject child;

        private void Awake()
        {
            child.SetActive(false);
        }

        private void Start()
        {
            AccountProvider accountProvider;

            if (Finder.TryFind(out accountProvider) && accountProvider.Initialized && accountProvider.Account.GetOne<FeatureLocks>().ArenaSoloLocked == false && (bool)Prefs.ShowArenaSoloUnlockAnim)
            {
                child.SetActive(true);
            }
        }
    }
}
