/*
 * Focus only raises a flag; Update then calls ActivateInputField every frame until the field
 * reports focus, which clears the flag.
 */
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.util {
    public class FocusInputField : MonoBehaviour {
        [SerializeField] private InputField inputField;
        private bool requestedFocus;

        public void Focus() {
            this.requestedFocus = true;
        }

        void Update() {
            if (this.requestedFocus) {
                if (this.inputField.isFocused)
                    this.requestedFocus = false;
                else
                    inputField.ActivateInputField();
            }
        }
    }
}
