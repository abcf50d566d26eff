/*
 * Shows a health value as text, using the base colored rendering for creature cards and the plain
 * number for every other card type.
 */
using UnityEngine;
using hydra.enums;

public class HydraHealthRenderer : AttributeAsColoredString<HydraHealth> {
	private HydraCardTypeData cardType;

	public HydraHealthRenderer() {
	}

	protected override void modelChanged() {
		base.modelChanged();

		cardType = model.GetOne<HydraCardTypeData>();
	}

	protected override ulong version {
		// Adding the card-type version means a change to the card type alone also marks this
		// renderer dirty.
		get { return base.version + (cardType != null ? cardType.Version : 0); }
	}
	
	protected override void dirtyUpdate() {
		var value = this.model.Value;

		if(!value.HasValue) {
			textArea.Text = null;
			return;
		}

		var ct = this.cardType.CardType;
		if(ct == CardTypes.Creature && ct.HasValue) {
			base.dirtyUpdate ();
		} else {
			textArea.Text = "" + model.Value;
		}
	}
}
