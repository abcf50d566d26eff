/*
 * Blocks characters typed into the InputField that match a configurable regex, hooking
 * onValidateInput in Start and testing each new character on its own.
 */
using UnityEngine;

using UnityEngine.UI;
using System.Text.RegularExpressions;

namespace solnerex.core.ui.ugui.inputfield
{
    [RequireComponent(typeof(InputField))]
    class FilterInputWithRegex : MonoBehaviour
    {
        [SerializeField]
        private string regexValidation = @"[\n]";
        private Regex pattern;

        void Start()
        {
            InputField input = GetComponent<InputField>();
            input.onValidateInput += this.validate;
            this.pattern = new Regex(regexValidation, RegexOptions.Compiled);
        }

        private char validate(string input, int index, char newCharacter)
        {
            char c = newCharacter;
            if (this.pattern.IsMatch(newCharacter.ToString()))
            {
                // Returning the null character makes InputField drop the typed character.
                c = '\0';
            }
            return c;
        }
    }
}
