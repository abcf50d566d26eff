/*
 * Keeps a timer button's tooltip in step with the prompt timer data: while the linked controller
 * is active, the string is formatted with the seconds left, and otherwise it is cleared.
 */
using solnerex.core.ui.ugui.tooltips;
using solnerex.core.localization;
using UnityEngine;
using System;

namespace cardinal.src.ui {
	[RequireComponent(typeof(StringTooltipSource))]
	class ProphecyTimerTooltip : VersionedSubscriber<cardinal.match.data.PromptTimerData> {
		private StringTooltipSource tooltip;
		[SerializeField] private match.UI.TimerController timerController;
		[SerializeField] private string timerTooltipString = "playmat.timer.button.tooltip";

		protected override void start() {
			base.start();
			tooltip = this.GetComponent<StringTooltipSource>();
		}

		protected override void dirtyUpdate() {
			if(timerController.IsActive) {
				// Math.Floor rounds down, so 4.7 seconds shows as 4.
				tooltip.TooltipString = L.LT(this.timerTooltipString, Math.Floor(model.CurrentSeconds));
			} else {
				tooltip.TooltipString = null;
			}
		}
	}
}
