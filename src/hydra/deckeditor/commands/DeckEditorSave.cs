using System;
using System.Collections;
using cardinal.src.dialogs;
using cardinal.src.dialogs.dataComponents;
using cardinal.src.ui.commands;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.deck;
using solnerex.core.deck.commands;
using solnerex.core.ids;
using solnerex.core.localization;
using hydra.deckeditor.data;

namespace hydra.deckeditor.commands
{
    /// <summary>
    /// Saves the deck edited in the deck edit scene when the scene's rules allow it; a refusal by
    /// the rules or the server shows a dialog and leaves Success false. A new deck is stored
    /// locally under the ID the server gave it, and the editor is pointed at it.
    /// </summary>
    public class DeckEditorSave : Command
    {
        private readonly IDialog dialogPrefab;
        private readonly DeckSave deckSave;

        public DeckEditorSave(IDialog dialogPrefab, DeckSave deckSave)
        {
            this.dialogPrefab = dialogPrefab;
            this.deckSave = deckSave;
        }

        public bool Success { get; private set; }

        protected override IEnumerator execute()
        {
            LocalizedString failure;
            if (!DeckEditScene.Find().Validator.IsSaveValid(out failure))
            {
                yield return showWarning(new LocalizedString("deckbuilder.ui.saveDialog.header"), failure);
                yield break;
            }
            var isNewDeck = (Guid)deckSave.DeckEditor.DeckID == Guid.Empty;
            var save = new SaveDeckToServer(deckSave.DeckEditor.AsSerializableDeck());
            yield return save;
            if (!save.Success)
            {
                yield return showWarning(new LocalizedString("deckbuilder.ui.saveFailed.header"), new LocalizedString("deckbuilder.ui.saveFailed.body"));
                yield break;
            }
            if (isNewDeck)
            {
                var created = Finder.FindOrThrow<Decks>().Create(save.SavedDeck);
                Finder.FindOrThrow<EditDeckProvider>().ConfigureForDeck(created.DeckID);
                ((EditDeckFromCollection)deckSave.DeckEditor).Load(created);
            }
            Success = true;
        }

        private ShowDialog showWarning(LocalizedString header, LocalizedString body)
        {
            var model = MessageDialog.Create(header, body, false, new LocalizedString("common.dialog.ok"));
            model.Add(new DialogIconData("warning"));
            return new ShowDialog(dialogPrefab, model);
        }
    }
}
