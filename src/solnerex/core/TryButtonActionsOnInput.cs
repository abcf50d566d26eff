/*
 * Ties an input id to a UI action through the GlobalInputDispatcher found on the current
 * EventSystem. RegisterGlobalInputFunction registers one frame after enable, and on disable it
 * either cancels that pending step or unregisters. A dispatched input calls execute, which runs
 * executeFunction and then onSuccess when canExecuteFunction allows, and otherwise onFailure. The
 * button and toggle subclasses act only on an active, interactable control and raise optional
 * events.
 */
using solnerex.core.input.context;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace solnerex.core {
    public class TryClickButtonOnInput : RegisterGlobalInputFunction {
		[SerializeField]
		private Button button;

		[SerializeField]
		private UnityEvent onSuccessEvent;
		[SerializeField]
		private UnityEvent onFailureEvent;

		/// <summary>
		/// IsActive is false when the button is disabled or its object is inactive in the
		/// hierarchy.
		/// </summary>
		protected override bool canExecuteFunction() {
			return button != null
				&& button.IsActive()
				&& button.interactable;
		}

		protected override void onSuccess() {
			if(onSuccessEvent != null) {
				onSuccessEvent.Invoke();
			}
		}

		protected override void onFailure() {
			if(onFailureEvent != null) {
				onFailureEvent.Invoke();
			}
		}

		protected override void executeFunction() {
            // Runs the onClick listeners directly, without any pointer or submit event.
            button.onClick.Invoke();
        }
    }

	public class TryFlipToggleOnInput : RegisterGlobalInputFunction {
		[SerializeField]
		private Toggle toggle;

		[SerializeField]
		private UnityEvent onSuccessEvent;
		[SerializeField]
		private UnityEvent onFailureEvent;

		protected override bool canExecuteFunction() {
			return toggle != null
				&& toggle.IsActive()
				&& toggle.interactable;
		}

		protected override void onSuccess() {
			if(onSuccessEvent != null) {
				onSuccessEvent.Invoke();
			}
		}

		protected override void onFailure() {
			if(onFailureEvent != null) {
				onFailureEvent.Invoke();
			}
		}

		protected override void executeFunction() {
            // Setting isOn also raises the toggle's onValueChanged listeners.
            toggle.isOn = !toggle.isOn;
        }
    }



	public abstract class RegisterGlobalInputFunction : UIBehaviour {
		[SerializeField]
		protected string inputId = string.Empty;

		private Coroutine registerRoutine;
		private InputAction registeredAction;

        protected override void OnEnable() {
			registerRoutine = StartCoroutine(register());
		}

		protected override void OnDisable() {
			// A disable before the frame wait ends means nothing was registered.
			if(registerRoutine != null) {
				StopCoroutine(registerRoutine);
				registerRoutine = null;
			}

			if(registeredAction != null) {
				unregister();
			}
		}

		// we need a coroutine here because we need to wait until the GlobalInputDispatcher initializes
		// inside the event system's OnEnable(), unfortunately.
		private System.Collections.IEnumerator register() {
			// Waits one frame so the dispatcher exists before registering.
			yield return null;

			var eventOnInput = new UnityEvent();
			eventOnInput.AddListener(execute);

			// Only the primary id is set, so AdditionalInputIds stays empty.
			registeredAction = new InputAction() {
				InputId = inputId,
				Action = eventOnInput
			};

			EventSystem.current.GetComponentOrThrow<GlobalInputDispatcher>()
				.RegisterInput(registeredAction);

			registerRoutine = null;
		}

		private void unregister() {
			// With no EventSystem left, registeredAction is kept and nothing is removed.
			if(EventSystem.current == null) {
				return;
			}

			EventSystem.current.GetComponentOrThrow<GlobalInputDispatcher>()
				.UnregisterInput(registeredAction);

			registeredAction = null;
		}

        private void execute() {
			if(canExecuteFunction()) {
				executeFunction();
				onSuccess();
			} else {
				onFailure();
			}
		}

		protected virtual bool canExecuteFunction() {
			return true;
		}

		protected virtual void onSuccess() {}
		protected virtual void onFailure() {}

		protected abstract void executeFunction();
	}
}
