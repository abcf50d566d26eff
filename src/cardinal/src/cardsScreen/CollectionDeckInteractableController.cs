/*
 * Makes the required Selectable interactable exactly when the DeckValidationData model is not
 * locked, rechecked on each dirty update.
 */
using UnityEngine;
using UnityEngine.UI;
namespace cardinal.src.cardsScreen {
	[RequireComponent(typeof(Selectable))]
	class CollectionDeckInteractableController : VersionedSubscriber<DeckValidationData> {
		Selectable selectable;
		void Awake() {
			selectable = GetComponent<Selectable>();
		}

		protected override void dirtyUpdate() {
			selectable.interactable = !model.Locked;
		}
	}
}
