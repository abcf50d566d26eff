/*
 * Keeps a store tile's tooltip in step with the account's solo-arena lock. Start loads the
 * localized locked text and fetches the account's feature locks. Update polls the lock flag every
 * frame but writes the tooltip only when the flag changes: it sets the locked text or clears it.
 */
namespace cardinal.src.store
{
    using account;
    using solnerex.core;
    using solnerex.core.ui.ugui.tooltips;
    using UnityEngine;

    public class StoreTileLock : MonoBehaviour
    {
        [SerializeField]
        private string lockedTooltipLocKey = string.Empty;

        private string lockedTooltipText = string.Empty;

        [SerializeField]
        private StringTooltipSource tooltip;

        private FeatureLocks locks;

        /// <summary>
        /// Last-seen lock state. It starts false, so an unlocked account causes no tooltip write
        /// until the flag first becomes true.
        /// </summary>
        private bool storeTileIsLocked;

        private void Start()
        {
            lockedTooltipText = L.LT(lockedTooltipLocKey);

            Finder.FindOrThrow<solnerex.core.account.AccountProvider>().Account.GetOne(out locks);
        }

        private void Update()
        {
            // If no feature locks were found and this stays null, the tooltip is never touched.
            if (locks != null)
            {
                if (storeTileIsLocked != locks.ArenaSoloLocked)
                {
                    storeTileIsLocked = locks.ArenaSoloLocked;

                    if (storeTileIsLocked)
                    {
                        tooltip.TooltipString = lockedTooltipText;
                    }
                    else
                    {
                        tooltip.TooltipString = string.Empty;
                    }
                }
            }
        }
    }
}
