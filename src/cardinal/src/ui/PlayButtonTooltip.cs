/*
 * Keeps the play button's tooltip text in step with turn-timer data. While the timer controller is
 * active it shows the localized timer text with the current seconds rounded down; otherwise it
 * shows the localized end-turn text.
 */
using solnerex.core.ui.ugui.tooltips;
using UnityEngine;
using UnityEngine.UI;
using cardinal.match.data;
using cardinal.src.match.UI;

namespace cardinal.src.ui
{
    [RequireComponent(typeof(StringTooltipSource))]
    class PlayButtonTooltip : VersionedSubscriber<TurnTimerData>
    {
        [SerializeField]
        private TimerController timerController = null;

        [SerializeField]
        private string endTurnTooltipString = "playmat.endturn.button.tooltip";

        [SerializeField]
        private string timerTooltipString = "playmat.timer.button.tooltip";

        StringTooltipSource tooltip = null;


        override protected void start()
        {
            base.start();

            // RequireComponent guarantees this component exists, and dirtyUpdate depends on the
            // cached reference being set here.
            tooltip = GetComponent<StringTooltipSource>();
        }

        override protected void dirtyUpdate()
        {
            if(timerController.IsActive == true)
            {
                // For example, CurrentSeconds 12.7 is floored to 12 and written as "12" into the
                // localized format string's placeholder.
                tooltip.TooltipString = string.Format(
                    L.LT(timerTooltipString),
                    System.Math.Floor(model.CurrentSeconds).ToString()
                );
            } 
            else if(tooltip.TooltipString != L.LT(endTurnTooltipString))
            {
                // The localized text is assigned only when it differs, so repeated updates leave it
                // unchanged.
                tooltip.TooltipString = L.LT(endTurnTooltipString);
            }
        }
    }
}
