/*
 * Writes a player's health as plain text into the required text area, and clears the text when
 * there is no model or no health value.
 */
using cardinal.src.ui;
using UnityEngine;

[RequireComponent(typeof(FreeTypePluginTextArea))]
public class HydraPlayerHealthRenderer : VersionedSubscriber<HydraHealth>
{
	FreeTypePluginTextArea textArea;
		
	void Awake() {
		textArea = this.GetComponent<FreeTypePluginTextArea>();
	}

	protected override void dirtyUpdate() {
		if(this.model == null) {
			textArea.Text = null;
			return;
		}
			
		var value = this.model.Value;
		if(!value.HasValue) {
			textArea.Text = null;
			return;
		}
			
		textArea.Text = "" + model.Value;
	}
}
