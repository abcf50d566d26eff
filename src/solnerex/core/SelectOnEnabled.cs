using UnityEngine;
using UnityEngine.EventSystems;

namespace solnerex.core {
    // hacky component to force selection to this view's object on enable. when the view is re-enabled,
	// we need to reselect the gameobject so keyboard/gamepad input works correctly.
    internal sealed class SelectOnEnabled : UIBehaviour {
        protected override void OnEnable() {
            base.OnEnable();

            // Skipped while the event system is already in the middle of a selection change, where
            // a nested SetSelectedGameObject call is refused.
            if(EventSystem.current != null && !EventSystem.current.alreadySelecting) {
                EventSystem.current.SetSelectedGameObject(gameObject);
            }
        }
    }
}
