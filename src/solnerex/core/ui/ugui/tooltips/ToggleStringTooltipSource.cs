using UnityEngine;
using UnityEngine.UI;

namespace solnerex.core.ui.ugui.tooltips
{
    /// <summary>
    /// A string tooltip source for Toggles, which also will show
    /// an optional disabled string when the Toggle is not toggled.
    /// Requires that the source has a selectable component.
    /// </summary>
    [RequireComponent(typeof(MonoBounds))]
    [RequireComponent(typeof(Toggle))]
    public class ToggleStringTooltipSource : StringTooltipSource
    {

        public string DisabledTooltipString
        {
            get
            {
                return disabledTooltipString;
            }
            set
            {
                disabledTooltipString = value;
            }
        }

        [SerializeField]
        private string disabledTooltipString;

        private Toggle toggle;

        private string currentTooltip = string.Empty;

        private void Start()
        {
            toggle = GetComponent<Toggle>();
            // The listener is added in Start, so toggle changes before Start do not mark the
            // source dirty.
            toggle.onValueChanged.AddListener(valueChanged);
        }

        private void valueChanged(bool isOn)
        {
            markDirty();
        }

        protected override object getData()
        {
            // When the toggle is off, disabledTooltipString is shown; if it is empty,
            // StringTooltipArea shows nothing.
            currentTooltip = toggle.isOn ? TooltipString : disabledTooltipString;
            return currentTooltip;
        }
    }
}
