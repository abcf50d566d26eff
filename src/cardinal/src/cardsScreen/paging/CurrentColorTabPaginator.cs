namespace cardinal.src.cardsScreen.paging
{
    /// <summary>
    /// Moves the collection to the next or previous colour tab that has cards, when the card area
    /// pages past either end of the current tab.
    /// </summary>
    public class CurrentColorTabPaginator : Subscriber<ColorTabData>
    {
        public void PaginateColorTab(bool increment, PageableCardArea area)
        {
            if (model == null)
            {
                return;
            }
            ColorTabs? next = model.NextTab(increment);
            if (next.HasValue)
            {
                area.Model.RememberedArchetype = null;
                model.SelectTab(next.Value);
            }
        }
    }
}
