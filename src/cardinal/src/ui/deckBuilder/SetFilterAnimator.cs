/*
 * Gives the base animator a one-element array with the card set filter, or an empty array when the
 * data has none.
 */
using cardinal.src.deckEditor.composition.filters;
using hydra.deckeditor.data;
using UnityEngine.UI;

namespace cardinal.src.ui.deckBuilder
{
    public class SetFilterAnimator : FiltersActiveAnimator
    {
		protected override DeckEditFilter[] getTrackedFilters ()
		{
			CardSetFilter filter;
			if (data.TryGetOne<CardSetFilter> (out filter))
			{
				return new DeckEditFilter[]
				{
					filter
				};
			}
			return new DeckEditFilter[0];
		}
	}
}
