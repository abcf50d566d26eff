/*
 * Implements the CardCountRenderer hooks with a UI Text: the count goes into the text, and
 * visibility toggles the text's GameObject.
 */
namespace cardinal.card
{
	using cardinal.card.data;
	using UnityEngine;
	using UnityEngine.UI;

	public sealed class TextCardCountRenderer : CardCountRenderer
	{
		[SerializeField]
		private Text textArea;

		protected override void setTextString(string text)
		{
			textArea.text = text ?? string.Empty;
		}

		protected override void setTextShow(bool show)
		{
			textArea.gameObject.SetActive(show);
		}
	}
}
