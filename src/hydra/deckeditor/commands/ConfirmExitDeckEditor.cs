/*
 * Command that decides whether leaving the deck editor may go ahead and reports the answer in
 * Confirmed. When the edit scene's composition holds a DeckSave with unsaved changes, it shows a
 * yes/no message dialog and confirms only if the first button was clicked. With no DeckSave or no
 * unsaved changes, it confirms without asking.
 */
using System.Collections;
using System.Collections.Generic;
using cardinal.src.cardsScreen;
using cardinal.src.ui.commands;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.localization;
using hydra.deckeditor.commands;
using hydra.deckeditor.data;

namespace hydra.deckeditor.commands
{
    public class ConfirmExitDeckEditor : Command
    {
        /// <summary>
        /// Stays false unless execution ends with permission; callers read it after running the
        /// command.
        /// </summary>
        public bool Confirmed { get; private set; }

        private CommandExecutor executor;

        protected override IEnumerator execute()
        {
            // Starts true and only the dialog result can clear it.
            var allow = true;

            if (allow)
            {
                executor = Finder.FindOrThrow<CommandExecutor>();
                DeckSave saveData;
                if (Finder.FindOrThrow<DeckEditScene>().Model.Composition.TryGetOne(out saveData) && saveData.UnsavedChanges)
                {
                    var dialogModel = MessageDialog.Create(new LocalizableText("deckbuilder.ui.unsavedChanges.header").DisplayText,
                        new LocalizableText("deckbuilder.ui.unsavedChanges.body").DisplayText, MessageDialog.OpenSounds.Alert, false,
                        "common.dialog.yes", "common.dialog.no");
                    var dialogCommand = new ShowDialog(CommonDialogs.Find().MessagePrefab, dialogModel);
                    // Waits for the dialog to close before its return data is read.
                    yield return executor.Execute(dialogCommand);
                    var result = dialogCommand.Data.GetOne<DialogReturnData>();
                    // Index 0 is the first button given to MessageDialog.Create,
                    // "common.dialog.yes"; index 1, "no", leaves Confirmed false.
                    allow = result.ClickedButtonIndex == 0;
                }
            }

            if (allow)
            {
                Confirmed = true;
            }
        }
    }
}
