/*
 * Picks the header prefab for DeckEditorPanel: the collection prefab in Collection mode and the
 * adventure prefab in every other mode.
 */
using UnityEngine;

public class DeckEditorHeader : DeckEditorPanel {

	[SerializeField]
	private GameObject collectionPrefab;
	[SerializeField]
	private GameObject adventurePrefab;

	public override bool FadeRequired(DeckEditorModes mode) {
		return currentPrefab != getPrefab(mode);
	}

	protected override GameObject getPrefab(DeckEditorModes mode) {
		GameObject headerPrefab;
		if(mode == DeckEditorModes.Collection) {
			headerPrefab = collectionPrefab;
		} else {
			headerPrefab = adventurePrefab;
		}
		return headerPrefab;
	}

}
