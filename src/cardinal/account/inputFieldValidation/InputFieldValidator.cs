/*
 * Filters what can be typed into the sibling uGUI InputField by hooking its onValidateInput
 * callback in Start. Each added character goes through the subclass's isValidChar. A rejected
 * character is replaced by the null character, which the field does not insert. While the
 * component is disabled, every character passes through unchanged.
 */
using solnerex.core.ui.ugui.inputfield;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.account.inputFieldValidation
{
    [RequireComponent(typeof(InputField))]
    public abstract class InputFieldValidator : MonoBehaviour
    {
        private InputField input;
        
        private void Start()
        {
            GameObjectUtil.GetComponentOrThrow(this, out input);
            input.onValidateInput = validate;
        }

        private void OnDestroy()
        {
            // The callback is cleared only if it is still this component's delegate, so a handler
            // that another component installed later is left in place.
            if (input != null && input.onValidateInput == validate)
            {
                input.onValidateInput = null;
            }
        }

        protected abstract bool isValidChar(char c);

        private char validate(string text, int charIndex, char addedChar)
        {
            return !enabled || isValidChar(addedChar) ? addedChar : '\0';
        }
    }
}
