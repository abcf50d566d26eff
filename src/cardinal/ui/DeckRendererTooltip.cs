/*
 * Shows a deck's lock reason as its tooltip while the deck is locked. If no reason is supplied, it
 * falls back to a general localized string and logs an error. Unlocked decks get no tooltip.
 */
using solnerex.core.ui.ugui.tooltips;
using cardinal.src.deckBuilder;
using UnityEngine;

namespace cardinal.ui {
	[RequireComponent(typeof(StringTooltipSource))]
	public class DeckRendererTooltip : VersionedSubscriber<DeckValidationData> {
		StringTooltipSource tooltip;

		public DeckRendererTooltip() {
		}

		void Awake() {
			this.tooltip = base.GetComponent<StringTooltipSource>();
			// Cleared at Awake so that no tooltip shows before the first dirty update.
			this.tooltip.TooltipString = null;
		}

		protected override void dirtyUpdate() {
			if (model.Locked) {
				tooltip.TooltipString = (string)(model.LockReason ?? (solnerex.core.localization.LocalizedString)L.LT("lockeddeck.lockreason.missing.tooltip"));
				if (model.LockReason == null) {
					Debug.LogError("The deck " + model.TryGetOne<solnerex.core.deck.DeckNameData>().Name + " is locked but does not have a reason from server! Using a general tooltip.");
				}
			} else {
				tooltip.TooltipString = null;
			}
		}
	}
}
