/*
 * Asks the player whether to finish the deck being edited and, on confirmation, runs the finish
 * command. A DeckFinisher built from the scene's model decides whether finishing is possible; if
 * not, only a warning is logged. Otherwise an alert sound plays, a yes/no dialog is shown and
 * awaited, and the clicked button index is read back from the dialog's return data.
 */
using solnerex.core;
using System.Collections;
using solnerex.core.commands;
using hydra.deckeditor;
using hydra.deckeditor.commands;
using cardinal.src.ui.commands;
using hydra.deckeditor.data;
using solnerex.core.localization;
using solnerex.core.data.composition;
using UnityEngine;

namespace hydra.deckbuilder.commands
{
    public class PromptFinishDeckCommand : Command
    {
        public PromptFinishDeckCommand(DeckEditScene scene)
        {
            this.scene = scene;
        }

        protected override IEnumerator execute()
        {
            CommandExecutor executor = Finder.FindOrThrow<CommandExecutor>();
            {
                // The direct cast throws if the scene model is not an EditDeckFromCollection.
                var model = (EditDeckFromCollection)scene.Model;
                {
                    DeckFinisher finisher = new DeckFinisher(model);
                    if (!finisher.CanFinishDeck)
                    {
                        Debug.LogWarning(
                            "Deck Finisher can't make a valid deck, so we're not going to prompt the user now.");
                    }
                    else
                    {
                        AudioController.Play("Modal_alert");

                        DataComposition dialogModel = getDialogData();
                        {
                            ShowDialog dialogCommand = new ShowDialog(CommonDialogs.Find().MessagePrefab, dialogModel);
                            // Yields on the dialog command before its return data is read.
                            yield return executor.Execute(dialogCommand);
                        }

                        {
                            DialogReturnData result = dialogModel.GetOne<DialogReturnData>();
                            {
                                // Index 1 is the confirm button, because getDialogData lists
                                // cancel first and confirm second.
                                bool confirm = result.ClickedButtonIndex == 1;
                                if (confirm && scene != null)
                                {
                                    yield return executor.Execute(new FinishDeck(scene, finisher));
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Virtual so a subclass can supply other dialog text or buttons. The returned composition
        /// must contain DialogReturnData, which execute reads after the dialog.
        /// </summary>
        protected virtual DataComposition getDialogData()
        {
            SimpleDialogButtonModel cancel = new SimpleDialogButtonModel(
                (LocalizedString)"common.dialog.no",
                SimpleDialogButtonModel.Flavors.Cancel,
                true);

            SimpleDialogButtonModel confirm = new SimpleDialogButtonModel(
                (LocalizedString)"common.dialog.yes",
                SimpleDialogButtonModel.Flavors.DEFAULT,
                true);

            var dialogModel = new DataComposition();
            dialogModel.Add(
                new MessageDialogOpenSoundData(MessageDialog.OpenSounds.Alert),
                new DialogButtonsData(false, cancel, confirm),
                new DialogReturnData(),
                new DialogTitleData((LocalizedString)"deckbuilder.finishdeckprompt.header"),
                new DialogMessageData(
                    (LocalizedString)"deckbuilder.finishdeckprompt.body",
                    // true because it needs to be a format string because of the $'s that sometimes show up in language strings where gold is expected
                    true
                )
            );
            return dialogModel;
        }

        private DeckEditScene scene = null;
    }
}
