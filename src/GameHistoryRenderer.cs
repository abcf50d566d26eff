/*
 * Rebuilds the recent-games list under this transform, one prefab row per GameHistory entry, each
 * row given a DataComposition that wraps that entry in GameHistoryItemData.
 */
using UnityEngine;

using solnerex.core.data.composition;
using cardinal.src.profile.data;

internal class GameHistoryRenderer : VersionedSubscriber<ProfileData> {

	[SerializeField] private SubscriptionProvider GameHistoryPrefab = null;
	[SerializeField] private int maxDisplayed = 4;

	protected override void dirtyUpdate() {
		GameObjectUtil.DestroyAllChildren(this.transform, null);
		// With 6 entries and maxDisplayed 4, rows are made for indices 0 to 3 and the loop breaks
		// at 4.
		for (int i = 0; i < this.model.Profile.GameHistory.Length; i ++) {
			if(i < this.maxDisplayed) {
				GameObject gameObject = GameObjectUtil.Instantiate(this.GameHistoryPrefab.gameObject, this.transform);
				SubscriptionProvider provider = gameObject.GetComponent<SubscriptionProvider>();
			
				var data = new DataComposition();
				data.Add(new GameHistoryItemData(this.model.Profile.GameHistory[i]));

				provider.Data = data;
			}
			else {
				break;
			}
		}
	}
}
