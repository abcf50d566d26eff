/*
 * Chooses the divider prefab that DeckEditorPanel instantiates for each editor mode. It reports
 * that a fade is needed whenever a mode change would swap to a different prefab.
 */
using UnityEngine;

public class DeckEditorDivider : DeckEditorPanel {

	[SerializeField]
	private GameObject collectionPrefab;
	[SerializeField]
	private GameObject adventurePrefab;

	public override bool FadeRequired(DeckEditorModes mode) {
		return currentPrefab != getPrefab(mode);
	}

	protected override GameObject getPrefab(DeckEditorModes mode) {
		GameObject dividerPrefab;
		if(mode == DeckEditorModes.Collection) {
			dividerPrefab = collectionPrefab;
		} else if(mode == DeckEditorModes.Quest
			|| mode == DeckEditorModes.Conquest
			|| mode == DeckEditorModes.Chaos) {
			dividerPrefab = adventurePrefab;
		} else if(mode ==  DeckEditorModes.AdventureView) {
			dividerPrefab = null;
		} else {
			Debug.LogWarning(string.Format("Unexpected Mode {0}", mode));
			dividerPrefab = null;
		}
		return dividerPrefab;
	}



}
