/*
 * A race combo box that builds RaceOption nodes and acts as its own selected-value renderer:
 * setting the IView model stores the race and updates the label, and Races.Invalid is shown as the
 * localized all-races text.
 */
using cardinal.src.versus.UI;

using solnerex.core.data;
using solnerex.core.ui.ugui;

using UnityEngine;
using UnityEngine.UI;

using hydra.enums;

public class RaceDropdown : TypedComboBox<Races>, IView<Races>, IGameObject {

	[SerializeField] private RaceOption optionPrefab = null;
	[SerializeField] private Text selectedLabel = null;

	private Races selectedRace;

	private const string allRacesString = "enum.hydra.enums.Races.AllRaces"; 

	protected override ComboBoxNode<Races> nodePrefab { get { return this.optionPrefab; } }
	/// <summary>
	/// Returning this routes the chosen race into the explicit IView&lt;Races&gt;.Model setter
	/// below.
	/// </summary>
	protected override IView<Races> selectedRenderer { get { return this; } }

	Races IView<Races>.Model {
		get {
			return this.selectedRace;
		}
		set {
			this.selectedRace = value;
			if(this.selectedRace != Races.Invalid) {
				this.selectedLabel.text = EnumUtil.LocalizeValue(value);
			} else {
				this.selectedLabel.text = L.LT(allRacesString);
			}
		}
	}

	GameObject IGameObject.gameObject { get { return this.gameObject; } }
	Transform IGameObject.transform { get { return this.transform; } }
}
