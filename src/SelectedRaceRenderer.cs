/*
 * Shows the localized name of the selected race in the required Text component, which stays empty
 * until the first update.
 */
using UnityEngine;
using UnityEngine.UI;

using solnerex.core;


using hydra.enums;

[RequireComponent(typeof(Text))]
public class SelectedRaceRenderer : VersionedSubscriber<SelectedRace> {

	private Text description;

    protected override void start () {
		this.description = this.GetComponent<Text>();
        this.description.text = string.Empty;
    }

    protected override void dirtyUpdate () {
		this.description.text = L.LT(EnumUtil.GetLocalizationKey(this.model.Selected));
    }
}
