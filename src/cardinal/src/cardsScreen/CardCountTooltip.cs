/*
 * Sets a tooltip key on its StringTooltipSource by comparing the deck's total card count with its
 * minimum, but only while the deck editor is in collection mode.
 */
using cardinal.src.cardsScreen.data;
using solnerex.core.subscriptions;
using solnerex.core.ui.ugui.tooltips;
using hydra.deckeditor.data;
using UnityEngine;

namespace cardinal.src.cardsScreen {
    [RequireComponent(typeof(StringTooltipSource))]
	class CardCountTooltip: VersionedSubscriber<DeckTotalCount> {

		private StringTooltipSource tooltip;
		private DeckEditorMode mode;

		void Awake() {
			tooltip = this.gameObject.GetComponentOrThrow<StringTooltipSource>();
			this.tooltip.TooltipString = string.Empty;
		}

		protected override void modelChanged()
		{
			base.modelChanged();
			// The editor mode is read from the model's components. Its version is added to this
			// subscriber's version below, so a mode switch also triggers a refresh.
			this.model.GetOne(out mode);
		}

		protected override void dirtyUpdate()
		{
			if (mode.CurrentMode != DeckEditorModes.Collection)
				{
					this.tooltip.TooltipString = string.Empty;
				}
				else if (model.TotalCardCount < model.Minimum)
			{
				this.tooltip.TooltipString = this.deckCountUnderTooltip;
			}
			else if(model.TotalCardCount > model.Minimum)
			{
				this.tooltip.TooltipString = this.deckCountOverTooltip;
			}
			else
			{
				this.tooltip.TooltipString = string.Empty;
			}
		}

		protected override ulong version => base.version + (mode?.Version ?? 0);

		string deckCountUnderTooltip = "deckBuilder.tooltip.cardcountlow";
		string deckCountOverTooltip = "deckBuilder.tooltip.cardcounthigh";
	}
}
