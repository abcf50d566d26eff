/*
 * Resets each DeckEditFilter in the subscribed data whenever Clear is called; it keeps no state of
 * its own.
 */
using hydra.deckeditor.data;

namespace cardinal.src.deckEditor
{
    public class ClearCollectionFilters : Subscriber
    {
        public ClearCollectionFilters()
        {
        }

        public void Clear()
        {
            foreach(DeckEditFilter filter in data.GetMany<DeckEditFilter>())
            {
                filter.Reset();
            }
        }
    }
}
