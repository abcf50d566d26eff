/*
 * String version of GenericTooltipArea. A tooltip is shown only for non-null, non-empty text, and
 * the text is pushed into the StringTooltip on the spawned prefab instance.
 */
using UnityEngine;

namespace solnerex.core.ui.ugui.tooltips
{
    public class StringTooltipArea : GenericTooltipArea<string>
    {
        [SerializeField]
        private StringTooltip prefab;

        protected override GameObject Prefab
        {
            get
            {
                return prefab.gameObject;
            }
        }

        protected override bool isDataValid()
        {
            return !string.IsNullOrEmpty(data);
        }

        protected override void setTooltipData()
        {
            tooltip.GetComponent<StringTooltip>().TooltipString = data;
        }
    }
}
