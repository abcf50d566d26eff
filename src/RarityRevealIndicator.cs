/*
 * Shows a particle hint on an object when its data's rarity matches the configured one. The hint
 * appears either once the object is revealed or, while it is unrevealed, while the pointer is over
 * it. dataChanged recomputes the match and creates the hint instance on the first match.
 * updateHint runs on data change, on enable, on dirty updates and on each mouse-over change, and
 * activates or deactivates the hint.
 */
using solnerex.core.events;
using solnerex.core.util;
using cardinal.src.ui;
using hydra.commerce.data;
using hydra.enums;
using UnityEngine;

[RequireComponent(typeof(MouseOver))]
public class RarityRevealIndicator : VersionedSubscriber<RevealedComponent> {
	[SerializeField]
	private Rarities rarity;

	[SerializedResource(typeof(ParticleSystem))]
	[SerializeField]
	private string hintName;

	public bool ShowHintForRevealed = true;
	public bool ShowHintForUnrevealed;

	private MouseOver mouseOver;

	private bool matches;

	private ParticleSystem hintInstance;

	private void Awake() {
		mouseOver = GetComponent<MouseOver>();
		mouseOver.AddListener<MouseOver.Changed>(updateHint);
	}

	protected override void onDestroy() {
		mouseOver.RemoveListener<MouseOver.Changed>(updateHint);
	}

	protected override void dataChanged() {
		HydraRarityData rarityData;
		if (data.TryGetOne(out rarityData))
			matches = rarityData.Value == rarity;
		else
			matches = false;

		// The hint is loaded and instantiated once, then reused. Its local position, rotation and
		// scale are copied from the resource after parenting under this transform.
		if(matches && hintInstance == null) {
			var hintResource = Resources.Load<ParticleSystem>(hintName);
			hintInstance = GameObjectUtil.Instantiate(hintResource, transform);
			var instanceT = hintInstance.transform;
			var resourceT = hintResource.transform;
			instanceT.localPosition = resourceT.localPosition;
			instanceT.localRotation = resourceT.localRotation;
			instanceT.localScale = resourceT.localScale;
		}

		updateHint();
	}

	protected override void onEnable() {
		updateHint();
	}

	protected override void dirtyUpdate() {
		updateHint();
	}

	private void updateHint() {
		var show = false;
		if(model != null && matches) {
			if(showForRevealed() || showForUnrevealed()) {
				// Each time updateHint runs in the unrevealed-hover state, the particles are
				// cleared and restarted from empty.
				if (showForUnrevealed()) {
					hintInstance.Clear();
					hintInstance.Play();
				}
				show = true;
			}
		}

		if (hintInstance != null)
			hintInstance.gameObject.SetActive(show);
	}

	private bool showForRevealed() {
		return ShowHintForRevealed && model.Revealed;
	}

	private bool showForUnrevealed() {
		return ShowHintForUnrevealed && !model.Revealed && mouseOver.IsOver;
	}
}
