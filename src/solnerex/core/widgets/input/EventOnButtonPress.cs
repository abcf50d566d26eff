using solnerex.core.commands;
using solnerex.core.input.context;
using UnityEngine;
using UnityEngine.EventSystems;

namespace solnerex.core.widgets.input{

    /// <summary>
    /// Invokes the handlers whenever a global input action is triggered.
    /// </summary>
    internal class EventOnGlobalButtonPress : MonoBehaviour{

        /// <summary>
        /// Concrete serializable subclass so the event can be edited in the inspector; Unity does
        /// not serialize a generic UnityEvent directly.
        /// </summary>
        [System.Serializable]
        public class PressEvent:UnityEngine.Events.UnityEvent<BaseEventData>{}

        public string ActionName = "Submit";
        public PressEvent OnPress;
        /// <summary>
        /// Holds the wait currently pending so OnDisable can interrupt it; null until OnEnable has
        /// built the first one.
        /// </summary>
        private InterruptableCommand innerCoroutine;

        /// <summary>
        /// Repeat rebuilds the chain after each press, so every cycle creates a new wait command
        /// and overwrites innerCoroutine with it.
        /// </summary>
        private void OnEnable(){
            // Ensure that the coroutine does not die.
            StartCoroutine(
                HigherOrder.Repeat(() =>
                    // Wait until the action is triggered; the wait can be interrupted when this is disabled.
            		(innerCoroutine = new UntilGlobalInputAction(ActionName).WithInterrupt())

            		    // Once the previous command has finished, invoke the handlers.
            		    .ThenMaybe(() =>{
            			    // Handlers receive an AxisEventData bound to the current event system,
            			    // never a pointer event.
            			    OnPress.Invoke(new AxisEventData(EventSystem.current));
            		    })
            		    .AsCommand()
            	)
            );
        }

        /// <summary>
        /// Stops the pending wait when the component is disabled; the null check covers a disable
        /// that comes before any enable.
        /// </summary>
        private void OnDisable(){
            if (innerCoroutine != null){
                innerCoroutine.Interrupt();
            }
        }
    }

    /// <summary>
    /// Function similiar to a button's on click, only that it may be on press and/or on release.
    /// </summary>
    internal class EventOnButtonPress : MonoBehaviour{

        [System.Serializable]
        public class PressEvent:UnityEngine.Events.UnityEvent<BaseEventData>{}


        public string ActionName = "Submit";
        public bool OnDown = false;
        public bool OnRelease = true;
        public PressEvent OnPress;

        /// <summary>
        /// Each cycle waits for a press, fires if OnDown, waits for release, then fires if
        /// OnRelease. With both flags set, one press fires the handlers twice.
        /// </summary>
        private void OnEnable(){
            // Ensure that the coroutine does not die.
            StartCoroutine(
                HigherOrder.Repeat(() =>
                    // Wait until button is pressed.
                    new Until(ButtonPressed)

                        // Continue executing, discard the result evaluated to here and then evaluate to whether pressDown is true.
                        .Then((Until _) => OnDown,

                        // Call the handlers.
                        (Until _) => call())

                        // Wait for button to be released (regardless of whether the previous evaluated properly or not.)
                        .Then(new While(ButtonPressed))

                        // Based on OnRelease, decide whether to call the handlers again.
                        .Then((System.Collections.IEnumerator _) => OnRelease,

                        // Call the handlers.
                        (System.Collections.IEnumerator _) => call())
                        .AsCommand()
                    )
            );
        }

        private void call(){
            OnPress.Invoke(new AxisEventData(EventSystem.current));
        }

        /// <summary>
        /// Whether a button is pressed and the player is not changing any input field!
        /// </summary>
        /// <returns></returns>
        private bool ButtonPressed(){
            // Without an event system in the scene, no press is ever reported.
            if (EventSystem.current == null) {
                return false;
            }

            GameObject currentSelected = EventSystem.current.currentSelectedGameObject;

            // While an input field is focused, typing must not count as a press, even with the
            // axis held.
            if (currentSelected != null) {
                bool currentSelectedIsInputField = currentSelected.GetComponent<UnityEngine.UI.InputField>() != null;

                if (currentSelectedIsInputField) {
                    return false;
                }
            }

            // An axis counts as pressed at half travel or more. For example, 0.5 counts, 0.49 does
            // not, and negative values never count.
            return Input.GetAxis(ActionName) >= 0.5f;
        }
    }
}
