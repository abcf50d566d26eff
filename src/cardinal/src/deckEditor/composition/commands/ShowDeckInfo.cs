/*
 * Shows a deck info dialog built from clones of the deck's data components and then acts on what
 * the user did in it. When delete was requested, it deletes the deck the edit provider points at
 * and, on success, clears the unsaved flag and exits the editor. Otherwise it writes the dialog's
 * name and avatar back to the originals, saves unsaved changes for a cards-scene edit that may be
 * saved, and then copies the deck if asked. The dialog is given clones, so the originals change
 * only in the write-back step.
 */
using System.Collections;
using cardinal.data;
using cardinal.preferences;
using cardinal.src.cardsScreen;
using cardinal.src.cardsScreen.commands;
using cardinal.src.cardsScreen.data;
using cardinal.src.ui.commands;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.deck;
using solnerex.core.localization;
using hydra.deckbuilder.commands;
using hydra.deckeditor.commands;
using hydra.deckeditor.data;
using IDialog = cardinal.src.dialogs.IDialog;

namespace cardinal.src.deckEditor.composition.commands
{
    public class ShowDeckInfo : Command
    {
        private readonly IDialog dialogPrefab;
        private readonly DeckIDComponent deckID;
        private readonly DeckName name;
        private readonly DeckCountsByCost costCounts;
        private readonly ColorsData colors;
        private readonly DeckCountsByType typeCounts;
        private readonly DeckCountsByColor colorCounts;
        private readonly DeleteDeckData deleteData;
        private readonly CopyDeckData copyData;
        private readonly DeckAvatar avatarData;
        private readonly DeckSave saveData;
        private readonly DeckPermissionsData permissions;


        public ShowDeckInfo(IDialog dialogPrefab, DeckIDComponent deckID, DeckName name, DeckCountsByCost costCounts, ColorsData colors, DeckCountsByType typeCounts, DeckCountsByColor colorCounts, DeleteDeckData deleteData, CopyDeckData copyData, DeckAvatar avatarData, DeckSave saveData, DeckPermissionsData permissions)
        {
            this.dialogPrefab = dialogPrefab;
            this.deckID = deckID;
            this.name = name;
            this.costCounts = costCounts;
            this.colors = colors;
            this.typeCounts = typeCounts;
            this.colorCounts = colorCounts;
            this.deleteData = deleteData;
            this.copyData = copyData;
            this.avatarData = avatarData;
            this.saveData = saveData;
            this.permissions = permissions;
        }

        protected override IEnumerator execute()
        {
            // The delete and copy flags are read from these exact clones after the dialog closes,
            // so the same instances must go into the composition.
            var tempDelete = (DeleteDeckData)deleteData.Clone();
            var tempCopy = (CopyDeckData)copyData.Clone();
            // One cost clone is shared by the composition and ManaCurveData, so both read the same
            // counts.
            var costs = (DeckCountsByCost)costCounts.Clone();
            // A single OK button; AllowModalCancel lets the dialog also close by cancel.
            var buttons = new DialogButtonsData(false, new SimpleDialogButtonModel(new LocalizedString("common.dialog.ok"), SimpleDialogButtonModel.Flavors.DEFAULT, true))
            {
                AllowModalCancel = true
            };

            var dialog = new DataComposition(new DataComponent[]
            {
                tempDelete, tempCopy,
                deckID.Clone(),
                costs,
                name.Clone(),
                avatarData.Clone(),
                new SimpleColorData(colors),
                typeCounts.Clone(), colorCounts.Clone(),
                new ManaCurveData(costs, 7),
                new DialogTitleData((LocalizedString)"cards.deckInfo.dialog.title"),
                buttons
            });
            // Permissions are optional; when they are null the dialog gets no permissions
            // component.
            if (permissions != null)
            {
                dialog.Add(permissions.Clone());
            }

            var showDialog = new ShowDialog(dialogPrefab, dialog);
            // Stepping the dialog by hand holds this command until the dialog closes, so the flags
            // below hold the user's final choices.
            while (showDialog.MoveNext())
            {
                yield return showDialog.Current;
            }

            if (tempDelete.DeleteRequested)
            {
                var provider = Finder.FindOrThrow<EditDeckProvider>();
                var decks = Finder.FindOrThrow<Decks>();
                // Stays null when the provider has no deck ID or the store has no entry for it,
                // and the delete command is given that null.
                DeckComponent deck = null;
                if (provider.DeckID != null)
                {
                    decks.All.TryGetValue(provider.DeckID, out deck);
                }

                var delete = new DeleteDeckCommand(deck);
                while (delete.MoveNext())
                {
                    yield return delete.Current;
                }
                if (delete.Success)
                {
                    // Cleared only after a successful delete, before the editor exits.
                    saveData.UnsavedChanges = false;
                    var exit = new ExitDeckEditor();
                    while (exit.MoveNext())
                    {
                        yield return exit.Current;
                    }
                }
            }
            else
            {
                if (name.AllowRename)
                {
                    // The name is taken from the dialog composition and copied into the original,
                    // which is cast to MutableDeckName when renaming is allowed.
                    var tempName = dialog.GetOne<MutableDeckName>();
                    ((MutableDeckName)name).SetName(tempName.Name, tempName.NameIsAutoGenerated);
                }

                // Only a selectable avatar takes the dialog's avatar; other avatar types are left
                // as they were.
                var selectableAvatar = avatarData as SelectableDeckAvatar;
                if (selectableAvatar != null)
                {
                    selectableAvatar.SetAvatar(dialog.GetOne<DeckAvatar>().Avatar);
                }

                // Save all changes, regardless of whether the deck is new or old - we've already got consent from the user at this point as long as they can save the deck.
                var newDeckID = deckID.DeckID;
                // Saves only when there are unsaved changes, saving is allowed, and the editor is
                // a cards-scene edit.
                if (saveData.UnsavedChanges && saveData.CanSave && saveData.DeckEditor is EditDeckFromCardsScene)
                {
                    var save = new CollectionDeckSaveCommand(CommonDialogs.Find().MessagePrefab, saveData);
                    yield return save;
                    // For example, if the save returns no ID, newDeckID keeps the shown deck's ID;
                    // if it returns one, the copy below uses the saved ID.
                    newDeckID = save.SavedDeckID ?? newDeckID;
                }

                // The copy runs after the save, so it is given the ID of the deck as just saved.
                if (tempCopy.CopyRequested)
                {
                    CopyDeckCommand copyDeck = new CopyDeckCommand(newDeckID);
                    yield return copyDeck;
                }
            }
        }
    }
}
