/*
 * Sends a card-count renderer's text and visibility to a FreeTypePluginTextArea, setting its text
 * and turning its game object on or off.
 */
using UnityEngine;

public sealed class FTPCardCountRenderer : CardCountRenderer
{
	[SerializeField]
	private FreeTypePluginTextArea textArea;

	protected override void setTextString(string text)
	{
		textArea.Text = text;
	}

	protected override void setTextShow(bool show)
	{
		textArea.gameObject.SetActive(show);
	}
}
