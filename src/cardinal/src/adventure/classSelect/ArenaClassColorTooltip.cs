/*
 * Rewrites the tooltip each time the subscribed ArenaClassPickData changes. For example, a Title
 * of X gives the localization key "arena.class.description.X", which L.LT turns into text.
 */
using solnerex.core;
using solnerex.core.ui.ugui.tooltips;
using UnityEngine;

namespace cardinal.src.adventure.classSelect
{
    [RequireComponent(typeof(StringTooltipSource))]
    public class ArenaClassColorTooltip : Subscriber<ArenaClassPickData> {
        private StringTooltipSource tooltip;

        protected override void start()
        {
            base.start();

            tooltip = GetComponent<StringTooltipSource>();
        }

        protected override void modelChanged()
        {
            tooltip.TooltipString = L.LT(string.Format("arena.class.description.{0}", model.Title));
        }
    }
}
