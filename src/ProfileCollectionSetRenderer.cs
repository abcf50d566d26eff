/*
 * Pages through the player's card sets and shows the selected set's localized name. The Profile is
 * cached from the model's composition when the model changes, and both paging buttons are hidden
 * when the collection has fewer than two sets.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using solnerex.core.data;
using solnerex.core.data.composition;
using solnerex.core.ui.ugui.tooltips;

using cardinal.src.data;
using cardinal.src.profile;
using cardinal.src.profile.data;


using hydra.enums;


internal class ProfileCollectionSetRenderer : VersionedSubscriber<SelectedCardSetData> {
	[SerializeField] private Button leftButton = null;
	[SerializeField] private Button rightButton = null;
	[SerializeField] private Text currentSetLabel = null;

	private Profile profile;

	protected override void modelChanged () {
		base.modelChanged ();

		profile = this.model.Composition.GetOne<ProfileData>().Profile;
	}
	protected override void dirtyUpdate() {
		this.SetLabels();
	}
	
	public void pageCollection(bool isLeft) {
		// The index wraps at both ends: with 5 sets, paging left from 0 gives -1 and then 4, and
		// paging right from 4 gives 5 and then 0.
		int index = isLeft ? this.model.SelectedCardSetIndex - 1 : this.model.SelectedCardSetIndex +1 ;
		if(index < 0) {
			index += CardSetUtil.CardSetCount;
		} else if (index == CardSetUtil.CardSetCount) {
			index = 0;
		}

		this.model.Select(index);
	}

	private void SetLabels() {
		this.currentSetLabel.text = L.LT(string.Format("profile.set.{0}.name", this.model.SelectedSetNumber));

		if (this.profile.Collection.Sets.Length < 2) {
			leftButton.gameObject.SetActive(false);
			rightButton.gameObject.SetActive(false);
		}
	}
}
