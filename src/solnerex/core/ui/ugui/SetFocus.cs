using UnityEngine;
using UnityEngine.EventSystems;

namespace solnerex.core.ui.ugui
{
    class SetFocus : MonoBehaviour
    {
        public GameObject Target;
        /// <summary>
        /// Does nothing when there is no EventSystem, or when Target is already selected. A null
        /// Target clears the selection.
        /// </summary>
        public void Focus()
        {
            //ensure we get an actual reference to the event system
            if(EventSystem.current == null)
            {
                return;
            }

            //if the EventSystem is actively working on selecting objects, this will fubar it
            if(!EventSystem.current.alreadySelecting && EventSystem.current.currentSelectedGameObject != Target)
            {
                EventSystem.current.SetSelectedGameObject(Target);
            }
        }

        public void UnFocus()
        {
            //ensure we get an actual reference to the event system
            if (EventSystem.current == null)
            {
                return;
            }

            // Clears the selection of the current EventSystem.
            EventSystem.current.SetSelectedGameObject(null);
        }
    }
}
