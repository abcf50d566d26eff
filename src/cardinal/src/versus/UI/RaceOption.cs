/*
 * One entry in the race dropdown: its label starts empty and is set on init to the localized race
 * name, or to the all-races text for Races.Invalid.
 */
using solnerex.core.ui.ugui;

using UnityEngine;
using UnityEngine.UI;

using hydra.enums;

namespace cardinal.src.versus.UI {
	public class RaceOption : ComboBoxNode<Races> {
		[SerializeField] private Text label = null;

		private const string allRacesString = "enum.hydra.enums.Races.AllRaces";

		protected override void awake() {
			base.awake();
			this.label.text = string.Empty;
		}
		protected override void init(Races datum) {
			if(datum != Races.Invalid) {
				this.label.text = EnumUtil.LocalizeValue(datum);
			} else {
				this.label.text = L.LT(allRacesString);
			}
		}
	}
}
