/*
 * Gates selection on the event system. An object may be selected when the active input context
 * lists it, when it is an InputField, or when the current module is not a CompositeInputModule or
 * allows persistent selection. SelectIfAllowed runs this check, selects, and reports whether it
 * did; a null EventSystem refuses everything.
 */
using solnerex.core.input.context;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace solnerex.core.input {
	namespace compositeModule {
		// extension methods for EventSystems, made especially for replicating keyboard behavior when using
		// gamepad Input, through the gampepad input module.
		public static class EventSystemExtensions {
			// check if the input module will allow persistent selection, and if an input field/text field wants input.
			public static bool IsSelectionAllowed(this EventSystem eventSystem, GameObject go) {
				// A null object counts as allowed, so selecting it clears the selection.
				return go == null || isSelectionAllowed(eventSystem, go, go.GetComponent<Selectable>());
			}
			public static bool IsSelectionAllowed(this EventSystem eventSystem, Selectable selectable) {
				return selectable == null || isSelectionAllowed(eventSystem, selectable.gameObject, selectable);
			}
			private static bool isSelectionAllowed(this EventSystem eventSystem, GameObject go, Selectable selectableOnGO) {
				if(eventSystem == null) {
					return false;
				}

				if(go == null) {
					return true;
				}

				var inputContext = eventSystem.GetComponent<InputContextManager>();
				// An object without a Selectable passes null to Contains.
				if(inputContext != null
					&& inputContext.ActiveContext != null
					&& !inputContext.ActiveContext.AvailableSelectables.Contains(selectableOnGO)) {

					return false;
				}

				// input fields are always selectable
				if(selectableOnGO is InputField) {
					return true;
				}

				var compositeModule = eventSystem.currentInputModule as CompositeInputModule;
				// Any other module, or none at all, permits selection.
				if(compositeModule == null || compositeModule.AllowPersistentSelection) {
					return true;
				}

				return false;
			}

			public static bool SelectIfAllowed(this EventSystem eventSystem, GameObject go) {
				if(!eventSystem.IsSelectionAllowed(go)) {
					return false;
				}

				eventSystem.SetSelectedGameObject(go);
				return true;
			}

			public static bool SelectIfAllowed(this EventSystem eventSystem, Selectable selectable) {
				if(!eventSystem.IsSelectionAllowed(selectable)) {
					return false;
				}

				eventSystem.SetSelectedGameObject(selectable != null ? selectable.gameObject : null);
				return true;
			}

			public static string GetCurrentModuleType(this EventSystem eventSystem) {
				if(eventSystem == null) {
					return string.Empty;
				}

				// A null current module yields an empty string through GetModuleType.
				return eventSystem.currentInputModule.GetModuleType();
			}
		}
	}
}
