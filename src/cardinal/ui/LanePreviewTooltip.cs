/*
 * Sets the tooltip text once, at Start, from the lane preview item's size; for example size 3
 * gives "3 Areas". Later size changes are not picked up.
 */
using cardinal.src.campaign.ui;
using solnerex.core.ui.ugui.tooltips;
using UnityEngine;

namespace cardinal.ui {
    [RequireComponent(typeof(StringTooltipSource))]
    [RequireComponent(typeof(LanePreviewItem))]
    class LanePreviewTooltip : MonoBehaviour {
        private StringTooltipSource tooltip;
        private LanePreviewItem item;

        void Start() {
            tooltip = GetComponent<StringTooltipSource>();
            item = GetComponent<LanePreviewItem>();
            UpdateTooltip();
        }

        /// <summary>
        /// Needs Start to have cached tooltip and item first.
        /// </summary>
        private void UpdateTooltip() {
            int size = item.Model.Size;
            string str = "{0} Areas";
            tooltip.TooltipString = string.Format(str, size.ToString());
        }
    }
}
