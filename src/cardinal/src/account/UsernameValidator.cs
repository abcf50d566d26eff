/*
 * Rejects typed characters in the attached InputField that fail UsernameRegex's single-character
 * check; Awake fetches the field before Start subscribes the filter.
 */
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.account
{
    [RequireComponent(typeof(InputField))]
    public class UsernameValidator : MonoBehaviour
    {
        private InputField input = null;

        private void Awake()
        {
            GameObjectUtil.GetComponentOrThrow(this, out input);
        }

        private void Start()
        {
            input.onValidateInput += validate;
        }

        private char validate(string input, int charIndex, char addedChar)
        {
            if (!UsernameRegex.IsValidChar(addedChar))
            {
                // Unity's InputField drops a character when the validator returns '\0'.
                addedChar = '\0';
            }
            return addedChar;
        }

    }

}
