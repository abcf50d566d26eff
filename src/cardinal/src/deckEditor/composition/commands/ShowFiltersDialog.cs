/*
 * Command that shows the advanced filters in a dialog and ends when the dialog closes. The dialog
 * composition holds a title, a buttons component and a clone of the filters, not the
 * AdvancedFilters instance passed in.
 */
using System.Collections;
using cardinal.src.deckEditor.composition.filters;
using cardinal.src.dialogs;
using cardinal.src.ui.commands;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.localization;

namespace cardinal.src.deckEditor.composition.commands
{
    public class ShowFiltersDialog : Command
    {
        private readonly Dialog dialogPrefab;
        private readonly AdvancedFilters filters;

        public ShowFiltersDialog(Dialog dialogPrefab, AdvancedFilters filters)
        {
            this.dialogPrefab = dialogPrefab;
            this.filters = filters;
        }

        protected override IEnumerator execute()
        {
            var dialog = new DataComposition(new DataComponent[]
            {
                new DialogTitleData((LocalizedString)"cards.filters.dialog.title"),
                new DialogButtonsData(true),
                filters.Clone()
            });
            var showDialog = new ShowDialog(dialogPrefab, dialog);
            // Passes on each step of ShowDialog so whoever runs this command waits for the dialog
            // to close.
            while (showDialog.MoveNext())
            {
                yield return showDialog.Current;
            }
        }
    }
}
