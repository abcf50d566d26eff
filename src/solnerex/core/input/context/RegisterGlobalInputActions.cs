/*
 * Registers a serialized list of input actions with the GlobalInputDispatcher on the current
 * EventSystem during the first Update after each enable, and unregisters them on disable.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace solnerex.core.input {
    namespace context {
        internal sealed class RegisterGlobalInputActions : MonoBehaviour {
            [SerializeField]
            private InputAction[] inputActions = new InputAction[0];

            private bool updatedAfterEnable;
            private bool registered;

            private void OnEnable() {
                updatedAfterEnable = false;
            }

            private void Update() {
                // Runs once per enable; a disable before that Update finds registered false and
                // skips unregistering.
                if(!updatedAfterEnable) {
                    registerActions();
                }

                updatedAfterEnable = true;
            }

            private void OnDisable() {
                if(registered) {
					unregisterActions();
                }
            }

			private void registerActions() {
				var globalInputDispatcher = EventSystem.current.GetComponent<GlobalInputDispatcher>();

				foreach(var inputAction in inputActions) {
					globalInputDispatcher.RegisterInput(inputAction);
				}

				registered = true;
			}

			private void unregisterActions() {
				// Without an EventSystem, registered stays true.
				if(EventSystem.current == null) {
					return;
				}

				var globalInputDispatcher = EventSystem.current.GetComponent<GlobalInputDispatcher>();

				foreach(var inputAction in inputActions) {
					globalInputDispatcher.UnregisterInput(inputAction);
				}

				registered = false;
			}
        }
    }
}
