/*
 * Shows a localized "no results" label when the CollectionCards model has no items. It stays blank
 * while DraftData is present, even with zero items.
 */
using solnerex.core.data.composition;
using hydra.deckeditor.data;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.cardsScreen {
	[RequireComponent(typeof(Text))]
	public class DisplayLabelOnNoSearchResults : VersionedSubscriber<CollectionCards> {
		Text label;
		string noResultsText;

		protected override void start() {
			base.start();
			label = GetComponent<Text>();
			noResultsText = L.LT("search.noresultsfound.label");

		}

		protected override void dirtyUpdate() {
			bool drafting = data.Has<cardinal.adventure.DraftData>();
			label.text = (drafting || model.Items.Count != 0) ? string.Empty : noResultsText;
		}


	}
}
