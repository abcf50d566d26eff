/*
 * Enables the button when the watched text is non-empty and at least minCharCount characters long.
 * It rechecks only when the text changes.
 */
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.social.ui
{
	public class SetInteractableFromInput : MonoBehaviour
	{
		[SerializeField]
		private Selectable button;

		[SerializeField]
		private Text inputText;

		/// <summary>
		/// With the default of -1 the length test always passes, so only the non-empty check
		/// applies.
		/// </summary>
		[SerializeField]
		private int minCharCount = -1;

		private string cachedInputText = string.Empty;

		private void Update()
		{
			if (inputText.text != cachedInputText)
			{
				cachedInputText = inputText.text;
				button.interactable = inputText.text.Length >= minCharCount && cachedInputText != string.Empty;
			}
		}
	}
}
