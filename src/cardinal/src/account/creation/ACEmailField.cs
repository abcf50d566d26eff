/*
 * Email input field that, on each update, compares the model's invalid reason with the last one
 * seen and fires an event only when it changes.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using cardinal.src.ui.inputField;

namespace cardinal.src.account.creation
{
    public class ACEmailField : InputValidator<ACEmail> {
        
        /// <summary>
        /// Last reason passed to listeners.
        /// </summary>
        private ACEmail.InvalidReasons previousReason;

        [SerializeField]
        private OnReasonChangeEvent onInvalidReasonChanged = new OnReasonChangeEvent();
        
        protected override void update() {
            base.update();
            // With no model bound, the reason counts as NONE.
            ACEmail.InvalidReasons newReason = (null == model) ? ACEmail.InvalidReasons.NONE : model.InvalidReason;
            // Guarding on change stops listeners from being called on every update when the reason
            // stays the same.
            if(previousReason != newReason) {
                previousReason = newReason;
                onInvalidReasonChanged.Invoke(newReason);
            }            
        }
        
        [Serializable]
        public class OnReasonChangeEvent : UnityEvent<ACEmail.InvalidReasons> {
            
        }
    }
}
