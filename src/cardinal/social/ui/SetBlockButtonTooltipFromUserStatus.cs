/*
 * Sets the text of the required StringTooltipSource to unblockTooltip when the selected friend is
 * Blocked. Otherwise it uses blockTooltip, including when no friend is selected.
 */
using cardinal.src.social.data;
using solnerex.core.data;
using solnerex.core.ui.ugui.tooltips;
using UnityEngine;

namespace cardinal.social.ui
{
    [RequireComponent(typeof(StringTooltipSource))]
    public class SetBlockButtonTooltipFromUserStatus : VersionedSubscriber<SelectedData<Friend>>
    {
        [SerializeField] private string blockTooltip;
        [SerializeField] private string unblockTooltip;

        private StringTooltipSource tooltip;

        private void Awake()
        {
            // The lookup throws if the source is missing. The tooltip stays empty until the first
            // dirtyUpdate.
            GameObjectUtil.GetComponentOrThrow(this, out tooltip);
            tooltip.TooltipString = string.Empty;
        }

        protected override void dirtyUpdate()
        {
            if (model.Selected != null && model.Selected.CurrentBlockedUserStatus == Friend.BlockedUserStatus.Blocked)
            {
                tooltip.TooltipString = unblockTooltip;
            }
            else
            {
                tooltip.TooltipString = blockTooltip;
            }
        }
    }
}
