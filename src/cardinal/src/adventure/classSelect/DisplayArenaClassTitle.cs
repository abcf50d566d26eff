/*
 * Copies the model's title display text into the sibling FreeTypePluginTextArea every time the
 * ArenaClassPickData model changes.
 */
using UnityEngine;

namespace cardinal.src.adventure.classSelect
{
	[RequireComponent(typeof(FreeTypePluginTextArea))]
	public class DisplayArenaClassTitle : Subscriber<ArenaClassPickData>
	{
		protected override void modelChanged()
		{
			base.modelChanged();
			var freeTypePluginTextArea = GetComponent<FreeTypePluginTextArea>();
			freeTypePluginTextArea.Text = model.Title.DisplayText;
		}
	}
}
