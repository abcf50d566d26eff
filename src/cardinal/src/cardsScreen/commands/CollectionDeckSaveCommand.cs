/*
 * Saves the deck being edited to the server when its validator allows it, and reports the outcome
 * through dialogs. A save below the minimum card count still succeeds but shows a warning that
 * states the minimum. A server failure shows an error dialog instead. Success and SavedDeckID are
 * left for the caller to read after execution.
 */
using solnerex.core.commands;
using cardinal.src.dialogs;
using cardinal.src.dialogs.dataComponents;
using cardinal.src.ui.commands;
using solnerex.core.deck.commands;
using UnityEngine;
using solnerex.core.deck;
using solnerex.core.localization;
using hydra.deckeditor;
using hydra.deckeditor.data;

namespace cardinal.src.cardsScreen.commands
{
    public class CollectionDeckSaveCommand : Command
    {
        private readonly IDialog dialogPrefab;
        private readonly DeckSave deckSave;

        public CollectionDeckSaveCommand(IDialog dialogPrefab, DeckSave deckSave)
        {
            this.dialogPrefab = dialogPrefab;
            this.deckSave = deckSave;
        }
 
        public DeckID SavedDeckID { get; private set; }

        public bool Success { get; private set; }

        protected override System.Collections.IEnumerator execute()
        {
            LocalizedString failure = null;
            // The editor must be an EditDeckFromCardsScene, because any other editor makes this
            // cast throw.
            var validator = ((EditDeckFromCardsScene)deckSave.DeckEditor).Validator;
            // If the validator rejects the save, nothing is sent and no dialog is shown.
            if (validator.IsSaveValid(out failure))
            {
                var save = new SaveDeckToServer(deckSave.DeckEditor.AsSerializableDeck());
                yield return save.Execute();
                if (save.Success)
                {
                    // The deck is already stored on the server at this point, so this branch only
                    // warns.
                    if (!validator.DeckMeetsMinimumCount())
                    {
                        var invalidDeckDialogModel = MessageDialog.Create(
                            L.LT("deckbuilder.ui.saveDialog.header"),
                            L.LT("deckbuilder.ui.saveDialogInvalidDeckMin.body", validator.DeckCountMinimum()),
                            false,
                            "common.dialog.ok");
                        invalidDeckDialogModel.Add(new DialogIconData("warning"));
                        var dialog = new ShowDialog(dialogPrefab, invalidDeckDialogModel);
                        yield return dialog.Execute();
                    }
                    Success = true;
                    // The flag is cleared only after a confirmed save, so edits stay marked as
                    // unsaved when the server call fails.
                    deckSave.UnsavedChanges = false;
                    SavedDeckID = save.SavedDeck.DeckID;
                }
                else
                {
                    var invalidDeckDialogModel = MessageDialog.Create(
                        L.LT("deckbuilder.ui.saveFailed.header"),
                        L.LT("deckbuilder.ui.saveFailed.body"),
                        false,
                        L.LT("common.dialog.ok"));
                    invalidDeckDialogModel.Add(new DialogIconData("warning"));
                    var dialog = new ShowDialog(dialogPrefab, invalidDeckDialogModel);
                    yield return dialog.Execute();
                    // Success is not set on this path.
                    SavedDeckID = null;
                }
            }
        }
    }
}
