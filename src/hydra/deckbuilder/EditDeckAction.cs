/*
 * Four deck editing actions, numbered 0 to 3 from ShowFilterDialog.
 */
namespace hydra.deckbuilder
{
    public enum EditDeckAction
    {
        ShowFilterDialog,
        ResetFilters,
        ToggleFullscreenCollection,
        ToggleTileView
    }
}
