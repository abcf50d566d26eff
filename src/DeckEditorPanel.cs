/*
 * Base for panels that depend on the mode. SetMode asks the subclass for a prefab. Only when that
 * prefab differs from the current one does it destroy the old child, instantiate the new one and
 * hand its fadable to FadableController at the current target alpha.
 */
using UnityEngine;

public abstract class DeckEditorPanel : FadableController {

	public DeckEditorModes Mode {get; private set;}
	protected GameObject currentPrefab {get; private set;}

	private GameObject instance;
	protected abstract GameObject getPrefab(DeckEditorModes mode);
	public abstract bool FadeRequired(DeckEditorModes mode);

	void Awake() {
		TargetAlpha = 1;
	}


	public void SetMode(DeckEditorModes mode) {

		GameObject newPrefab = getPrefab(mode);
		if(currentPrefab != newPrefab) {
			if(instance != null) {
				Destroy(instance);
			}
			currentPrefab = newPrefab;
			if(currentPrefab != null) {
				instance = GameObjectUtil.Instantiate(currentPrefab, transform);
				fadable = GameObjectUtil.GetMonoInterface<IDeckEditorFadable>(instance);
				if(fadable != null) {
					fadable.Alpha = TargetAlpha;
				}
			}
		}

		// Mode is recorded even when the prefab, and so the instance, is unchanged.
		Mode = mode;
	}

}
