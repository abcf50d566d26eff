using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace solnerex.core.input.context {
    /// <summary>
    /// Maps input ids to lists of events. One id can hold many actions, and an action registered
    /// twice is invoked twice.
    /// </summary>
    internal sealed class GlobalInputDispatcher : UIBehaviour, IInputActionExecutor {
        private readonly Dictionary<string, List<UnityEvent>> inputActionLookup = new Dictionary<string, List<UnityEvent>>();

		/// <summary>
		/// Reused on every non-nested call so dispatching does not allocate a new list.
		/// </summary>
		private readonly List<UnityEvent> actionsScratchBuffer = new List<UnityEvent>();

		private int dispatchDepth;

        // add an input action to be executed whenever the specified input is chosen.
        // objects should always remember to unregister their input!
        public void RegisterInput(InputAction inputAction) {
            if(inputAction == null) throw new ArgumentNullException("inputAction", "GlobalInputDispatcher.RegisterInput: Input action cannot be null.");

            // add all input ids to dictionary lookup
            foreach(var inputId in inputAction.InputIds) {
                addActionForInputId(inputId, inputAction.Action);
            }
        }

        // remove an input action from being executed. if the input id was never registered, an error will
        // be raised
        public void UnregisterInput(InputAction inputAction) {
            if(inputAction == null) throw new ArgumentNullException("inputAction", "GlobalInputDispatcher.UnregisterInput: Input action cannot be null.");

            // remove input ids from lookup
            foreach(var inputId in inputAction.InputIds) {
                // List.Remove drops only the first matching entry. An action that was never added
                // under a known id is ignored silently.
                removeActionForInputId(inputId, inputAction.Action);
            }
        }

		// invoke all actions linked with the specified input.
		public void ExecuteInput(string inputId) {
			List<UnityEvent> events;
			// Ids with no registrations do nothing.
			if(inputActionLookup.TryGetValue(inputId, out events)) {
				// copy the actions into our buffer every time we encounter a specific input,
				// so invoked actions may change the registrations while we iterate.
				var buffer = dispatchDepth == 0 ? actionsScratchBuffer : new List<UnityEvent>();
				buffer.Clear();
				buffer.AddRange(events);

				dispatchDepth++;
				try {
					foreach(var eventToInvoke in buffer) {
						// A null entry comes from an InputAction whose Action was never set. It is
						// logged instead of thrown so the remaining actions still run.
						if(eventToInvoke != null) {
							eventToInvoke.Invoke();
						} else {
							Debug.LogErrorFormat("GlobalInputDispatcher.ExecuteInput: Action list for input id {0} has a null action.", inputId);
						}
					}
				} finally {
					dispatchDepth--;
				}
			}
		}
		// internal function wrapper that performs the input id lookup
		private void addActionForInputId(string inputId, UnityEvent action) {
			List<UnityEvent> list;
			if(!inputActionLookup.TryGetValue(inputId, out list)) {
				list = new List<UnityEvent>();
				inputActionLookup.Add(inputId, list);
			}

			list.Add(action);
		}

		// internal function wrapper that performs the input id lookup
		private void removeActionForInputId(string inputId, UnityEvent action) {
			List<UnityEvent> list;
			// Emptied lists stay in the dictionary, so only ids never registered at all throw
			// here.
			if(!inputActionLookup.TryGetValue(inputId, out list)) {
				throw new InvalidOperationException("GlobalInputDispatcher.UnregisterInput: Trying to remove an input action that does not exist");
			}

			// Only the first match is removed, so an action added twice must be unregistered
			// twice.
			list.Remove(action);
		}
    }
}
