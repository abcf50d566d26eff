/*
 * Shows a set of objects only while a skinned button is in one chosen state, and hides them in
 * every other state. Start subscribes to the button's state-change event, and the handler acts
 * only when the state actually changes.
 */
using core.ui.ugui;
using UnityEngine;
using UnityEngine.Events;

namespace cardinal.src.ui
{
    public class SetActiveFromButtonSkinnedButtonState : MonoBehaviour
    {
        [SerializeField]
        private GameObject[] ObjectsToChangeActive;
        [SerializeField]
        private SkinnedButton buttonToSetActiveFrom;
        [SerializeField]
        private ButtonStates stateForActiveObjects = ButtonStates.Over;
        /// <summary>
        /// Starts at the enum's default value, so a first event carrying that same state leaves the
        /// objects untouched.
        /// </summary>
        private ButtonStates previousButtonState;


        // Start is called before the first frame update
        void Start()
        {
            buttonToSetActiveFrom.onStateChange.AddListener( handleButtonStateChange );
        }


        private void handleButtonStateChange( ButtonStates state )
        {
            if( previousButtonState != state )
            {
           
                foreach (GameObject obj in ObjectsToChangeActive)
                {
                    // With the default Over state, entering Over activates every object and any
                    // other state deactivates them.
                    obj.SetActive(state == stateForActiveObjects);

                }
                previousButtonState = state;
            }
        }
    }
}
