using UnityEngine;
using UnityEngine.UI;

namespace solnerex.core.ui.ugui.tooltips
{
    /// <summary>
    /// A string tooltip source for selectable components, which also will show
    /// an optional disabled string when the selectable is not interactable.
    /// Requires that the source has a selectable component.
    /// </summary>
    [RequireComponent(typeof(MonoBounds))]
    [RequireComponent(typeof(Selectable))]
    public class SelectableStringTooltipSource : StringTooltipSource
    {
        [SerializeField]
        private string disabledTooltipString;

        private Selectable selectable;

        private void Start()
        {
            selectable = GetComponent<Selectable>();
        }

        protected override object getData()
        {
            // A non-interactable selectable shows disabledTooltipString, which may be null or
            // empty; StringTooltipArea then shows nothing.
            return selectable.IsInteractable() ? TooltipString : disabledTooltipString;
        }
    }
}
