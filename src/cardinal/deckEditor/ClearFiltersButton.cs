/*
 * Enables its Selectable only while the subscribed data exists and holds at least one active
 * DeckEditFilter.
 */
using System.Linq;
using cardinal.src.deckEditor;
using solnerex.core.data.composition;
using hydra.deckeditor.data;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.deckEditor {
	[RequireComponent(typeof(Selectable))]
	public class ClearFiltersButton : Subscriber {
		private Selectable button;

		private void Awake() {
			GameObjectUtil.GetComponentOrThrow(this, out button);
			// Starts disabled so the button stays off until an update finds an active filter.
			button.interactable = false;
		}
		
		protected override void update() {
			base.update();
			button.interactable = Data != null && Data.GetMany<DeckEditFilter>().Any(filter => filter.Active);
		}
	}
}
