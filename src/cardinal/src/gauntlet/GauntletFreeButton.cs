
/*
 * Purchase button for free entry. It always reports that the player can afford it, and in either
 * case it hides the icon and shows the localized "free" label. A click purchases unless the entry
 * has expired.
 */
using hydra.enums;

using UnityEngine;

namespace cardinal.src.gauntlet {
	sealed class GauntletFreeButton : GauntletPurchaseButton {
		protected override int getCurrencyName() {
			return CurrencyNames.Gold;
		}

		protected override void handleUserCanAfford() {
			setToNormalDisplay();
		}

		protected override void handleUserCannotAfford() {
			setToNormalDisplay();
		}

		private void setToNormalDisplay() {
			if(icon != null) {
				icon.SetActive(false);
			}

			label.text = L.LT("gauntlet.free");
		}

		protected override void onClick() {
			if(isEntryExpired()) {
				showExpiredError();
			} else {
				doNormalPurchase();
			}
		}

		protected override bool canAfford() {
			return true;
		}
	}
}
