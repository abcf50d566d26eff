/*
 * Hooks the InputField's onValidateInput to reject tab and newline characters, keeping entry on
 * one line; other characters pass through unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.ui
{
	[RequireComponent(typeof(InputField))]
	public class SingleLineCustomValidator : MonoBehaviour
	{
		InputField input;

		void Start() {
			input = GetComponent<InputField>();
			input.onValidateInput += validate;
		}

		void OnDestroy() {
			// Start may not have run, so input can still be null here.
			if(input != null) {
				input.onValidateInput -= validate;
			}
		}

		private char validate(string text, int charIndex, char addedChar) {
			if(addedChar == '\t' || addedChar == '\n') {
				// InputField drops a character when validation returns this.
				return '\0'; // The null character.
			}
			return addedChar;
		}
	}
}
