/*
 * Tooltip source whose data is its serialized string, empty by default. Assigning TooltipString
 * calls the inherited markDirty even when the text is unchanged.
 */
using UnityEngine;

namespace solnerex.core.ui.ugui.tooltips
{

    [RequireComponent(typeof(MonoBounds))]
    public class StringTooltipSource : TooltipSource
    {

        public string TooltipString
        {
            get
            {
                return tooltipString;
            }
            set
            {
                tooltipString = value;
                markDirty();
            }
        }

        [SerializeField]
        private string tooltipString = string.Empty;

        protected override object getData()
        {
            return TooltipString;
        }
    }
}
