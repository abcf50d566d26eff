using UnityEngine;
using UnityEngine.EventSystems;

namespace solnerex.core.widgets.selectable {

    /// <summary>
    /// Causes current selection to be deselected when pointer exits this object.
    /// </summary>
    public sealed class DisablePointerSelection : MonoBehaviour, IPointerExitHandler, IPointerClickHandler{

        #region IPointerClickHandler Members

        /// <summary>
        /// Called when pointer clicks this object.
        /// </summary>
        /// <param name="eventData"></param>
        public void OnPointerClick(PointerEventData eventData){
            // A click also drops the selection, so this object never stays selected after being
            // clicked.
            deselectThis();
        }

        #endregion // !IPointerClickHandler Members

        #region IPointerExitHandler Members

        /// <summary>
        /// Called when pointer exits this object.
        /// </summary>
        /// <param name="eventData"></param>
        public void OnPointerExit(PointerEventData eventData){
            deselectThis();
        }

        #endregion // !IPointerExitHandler Members

        private void deselectThis(){
            EventSystem eventSystem = EventSystem.current;
            // Nothing happens while the event system is mid-selection, because changing the
            // selection then is not allowed. The selection is cleared only when this object holds
            // it, so other selected objects are left alone.
            if (eventSystem.alreadySelecting == false && eventSystem.currentSelectedGameObject == gameObject){
                eventSystem.SetSelectedGameObject(null);
            }
        }
    }
}
