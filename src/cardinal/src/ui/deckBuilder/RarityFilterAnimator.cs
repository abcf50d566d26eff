/*
 * Returns the rarity filter as the only filter the base animator tracks, when the data holds one.
 */
using cardinal.src.deckEditor.composition.filters;
using hydra.deckeditor.data;
using UnityEngine.UI;

namespace cardinal.src.ui.deckBuilder
{
    public class RarityFilterAnimator : FiltersActiveAnimator
    {
		protected override DeckEditFilter[] getTrackedFilters ()
		{
			hydra.deckeditor.data.RarityFilter filter;
			if (data.TryGetOne<hydra.deckeditor.data.RarityFilter> (out filter))
			{
				return new DeckEditFilter[]
				{
					filter
				};
			}
			// An empty array, not null, signals that there is no rarity filter to track.
			return new DeckEditFilter[0];
		}

	}
}
