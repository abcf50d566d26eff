/*
 * Toggles the collider on a card stack's rendered instance from a stored flag. Setting the flag
 * applies it at once, and every dirty update applies it again to whatever instance the base update
 * leaves.
 */
using UnityEngine;
using solnerex.core.data.composition;
using game;
using hydra.deckeditor;
using cardinal.card;
using solnerex.core.rendererManagement.configData;
using solnerex.core;

public class ArchetypeStackCardRenderer : CardStackRenderer<ArchetypeStack> {
	bool instanceColliderDisabled = false;
	public bool InstanceColliderDisabled {
		get {
			return instanceColliderDisabled;
		}
		set {
			// Setting the same value returns early, so the collider is only touched when the flag
			// changes.
			if (instanceColliderDisabled == value) {
				return;
			}

			instanceColliderDisabled = value;
			updateInstanceCollider();
		}
	}

	protected override void dirtyUpdate() {
		base.dirtyUpdate();
		updateInstanceCollider();
	}

	void updateInstanceCollider() {
		if (instance != null && instance.GetComponent<Collider>() != null) {
			instance.GetComponent<Collider>().enabled = !instanceColliderDisabled;
		}
	}
}
