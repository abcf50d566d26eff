/*
 * Writes the archetype stack's Count into the required text area on each dirty update.
 */
using cardinal.src.ui;
using hydra.deckeditor;
using UnityEngine;

namespace cardinal.src.ui {
	[RequireComponent(typeof(FreeTypePluginTextArea))]
	public class StackCountRenderer : VersionedSubscriber<ArchetypeStack> {
		public StackCountRenderer() {
		}
		
		protected override void dirtyUpdate() {
			this.GetComponent<FreeTypePluginTextArea>().Text = Model.Count.ToString();
		}
	}
}
