/*
 * Shows the card progression dialog and, unless run from a cheat, sends the player's choice to the
 * server. It builds a composition of title, select data and return data, and runs a ShowDialog. It
 * then polls each frame until the dialog completes and, outside cheat mode, until the choice is
 * committed and sent. Afterwards FinalCard holds the chosen target, and a spinner covers any send
 * still pending.
 */
using cardinal.preferences;
using cardinal.src.cardProgression;
using cardinal.src.dialogs;
using cardinal.src.errorHandling;
using cardinal.src.ui.commands;
using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.errorInfo;
using hydra.cardProgression.messages.incoming;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace cardinal.cardProgression.commands {
    public class ShowCardProgressionOffer : Command {

        private readonly CardProgressionOffer offer;
        private readonly bool fromCheat;

        private readonly PlaySFX fanfareToTerminate;

        private readonly IDialog dialogPrefab;

        private ArchetypeComponent finalCard;

        public ShowCardProgressionOffer(
            CardProgressionOffer offer,
            IDialog dialogPrefab,
            bool fromCheat = false,
            PlaySFX fanfareToTerminate = null) {
            this.offer = offer;
            this.fromCheat = fromCheat;
            this.dialogPrefab = dialogPrefab;
            this.fanfareToTerminate = fanfareToTerminate;
        }

        public ArchetypeComponent FinalCard {
            get { return finalCard; }
        }

        protected override IEnumerator execute() {
            var executor = Finder.FindOrThrow<CommandExecutor>();

            // construct dialog data and created command
            var returnData = constructDialogData();
            var dialog = new ShowDialog(dialogPrefab, returnData.Composition);
            executor.Execute(dialog);

            // wait for dialog to send command
            Command send = null;
            {
                var waitToSend = !fromCheat;
                // Outside cheat mode the loop also needs a committed choice, which is checked once
                // per frame after yielding.
                while (!dialog.Completed || waitToSend) {
                    yield return null;
                    if (waitToSend && returnData.Committed) {
                        waitToSend = false;
                        // Commit ensures both archetypes are set here. Errors from the send go to
                        // a player account error handler.
                        send = new SendCardProgressionChoice(returnData.UpgradeFrom.ArchetypeID, returnData.UpgradeTo.ArchetypeID).OrHandleError(new PlayerAccountErrorHandler(ErrorQueue.Find())).AsCommand();
                        executor.Execute(send);
                        if (fanfareToTerminate != null) {
                            fanfareToTerminate.Skip();
                        }
                    }
                }
            }
            // FinalCard is set even when nothing was sent.
            finalCard = returnData.UpgradeTo;

            // clear this beginner tutorial state so it won't show again in practice
            if (!fromCheat) {
                Prefs.ShowCardProgressionTutorial.Set(false);
            }

            // block control return for backend call
            yield return null;
            // A spinner with zero delay is shown only if the send has not completed one frame
            // after the dialog. The command then waits for the spinner to close.
            if (send != null && !send.Completed) {
                var spinner = new ShowSpinner(0f);
                executor.Execute(spinner);
                while (!send.Completed) {
                    yield return null;
                }
                yield return spinner.CloseAndWait();
            }
        }

        private CardProgressionReturnData constructDialogData() {
            var returnData = new CardProgressionReturnData();
            // Only returnData is kept, and the dialog reaches the composition through
            // returnData.Composition.
            new DataComposition(
                new DialogTitleData(new solnerex.core.localization.LocalizedString("cardProgression.select.header.title")),
                new CardProgressionSelectData(offer),
                returnData);
            return returnData;
        }
    }
}
