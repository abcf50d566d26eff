/*
 * Runs the play flow for versus and practice games as a command coroutine. It can first show a
 * warning dialog, then loops showing the deck select dialog: an edit request hands off to the deck
 * editor, no selection ends the flow, and a chosen deck is queued for matchmaking while a waiting
 * dialog runs. A match request that does not succeed sends the loop back to deck select. The
 * current deck select command is kept in a field so an interrupt reaching this command is passed
 * on to it.
 */
using System.Collections;
using System.Collections.Generic;
using cardinal.src.matchMaking;
using cardinal.src.matchMaking.commands;
using cardinal.src.dialogs.dataComponents;
using cardinal.src.landing;
using cardinal.src.ranked;
using cardinal.src.ui.commands;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.deck;
using solnerex.core.matchmaking;
using solnerex.core.matchmaking.messages.outgoing;
using cardinal.matchMaking.enums;
using hydra.enums;
using hydra.deckeditor.commands;

namespace cardinal.src.deck.selection
{
    public class ShowBattleDeckSelect : Command, IReceivesInterrupt
    {
        /// <summary>
        /// Set once the player chose to edit a deck, so callers can tell that path was taken.
        /// </summary>
        public bool EditDeckSelected;

        /// <summary>
        /// Deck to preselect; updated after an edit so a reopened dialog starts on the same deck,
        /// or null for a new deck.
        /// </summary>
        private DeckID autoSelectedDeck;
        private bool showPVPWarning;
        
        private InterruptableCommand dialog;

        public ShowBattleDeckSelect(DeckID autoSelectedDeck, bool showPVPWarning = false)
        {
            this.autoSelectedDeck = autoSelectedDeck;
            this.showPVPWarning = showPVPWarning;
        }

        protected override IEnumerator execute()
        {
            CommandExecutor executor = Finder.FindOrThrow<CommandExecutor>();

            var keepSelectingDecks = true;

            if (showPVPWarning)
            {
                var returnData = new DialogReturnData();
                var data = new DataComposition();
                data.Add(
                    new MessageDialogOpenSoundData(MessageDialog.OpenSounds.Alert),
                    new DialogButtonsData(false, new SimpleDialogButtonModel("early.versus.bumper.yes"), new SimpleDialogButtonModel("early.versus.bumper.no")),
                    new DialogTitleData("early.versus.bumper.title"),
                    new DialogMessageData("early.versus.bumper.text", true),
                    new DialogImageData("exit"),
                    returnData);
                yield return new ShowDialog(CommonDialogs.Find().MessagePrefab, data);
                // Index 1 is the second button given to DialogButtonsData, the no button, which
                // ends the command without showing deck select.
                if (returnData.ClickedButtonIndex == 1)
                {
                    yield break;
                }
            }

            do
            {
                var deckSelect = new ShowDeckSelect(DeckSelectMode.Play, autoSelectedDeck);
                // Stored before executing so Interrupted can reach the dialog while it is open.
                dialog = deckSelect.WithInterrupt();

                yield return executor.Execute(dialog);

                // Any mode other than Practice, i.e. ranked or casual, counts as PvP.
                bool isPvp = deckSelect.SelectedMode != DeckSelectModel.Modes.Practice;

                if (deckSelect.EditRequested)
                {
                    if (deckSelect.IsNewDeckRequested)
                    {
                        autoSelectedDeck = null;
                    }
                    else
                    {
                        autoSelectedDeck = deckSelect.SelectedDeck.DeckID;
                    }
                    // Records where to return after editing, using the same deck id that is passed
                    // to the editor.
                    Finder.FindOrThrow<LandingModel>().OpenToDeckSelect(isPvp, autoSelectedDeck);

                    var editDeck = new EditDeck(autoSelectedDeck, SceneName.MainMenu);

                    // Deck select is shown again only when the editor refuses the edit; when the
                    // edit is allowed the loop ends after starting the editor, which is not
                    // awaited here.
                    keepSelectingDecks = !editDeck.Allowed;
                    editDeck.Execute();
                    EditDeckSelected = true;
                }
                else if (deckSelect.SelectedDeck == null)
                {
                    // Closing deck select without a deck ends the flow.
                    keepSelectingDecks = false;
                }
                else
                {
                    var queueOptions = new Dictionary<string, string>();
                    SerializableDeck serializedDeck = deckSelect.SelectedDeck.ToSerializableDeck();
                    QueueName queue;
                    if (isPvp)
                    {
                        bool isRanked = deckSelect.SelectedMode == DeckSelectModel.Modes.Ranked;
                        // Ranked and casual use separate queues; the bonus match option is added
                        // only for ranked, and only when the matchmaking cheat asks for it.
                        queue = isRanked ? QueueName.HydraOneVsOne : QueueName.HydraCasualOneVsOne;
                        if (isRanked && MatchmakingCheats.Find().RequestBonusMatch)
                        {
                            queueOptions.Add("RequestBonusMatch", "playBonusMatch");
                        }
                    }
                    else
                    {
                        queue = QueueName.HydraSinglePlayer;
                        // Practice passes the chosen difficulty's name as a queue option.
                        queueOptions.Add("aiDifficulty", deckSelect.SelectedDifficulty.ToString());
                    }
                    var request = new RequestMatch(new RequestQueueMatch(serializedDeck, queue.ToString(), queueOptions));
                    // The request runs alongside the waiting dialog; neither is awaited directly.
                    executor.Execute(request);
                    IShowDialog waitDialog;
                    if (isPvp || queue == QueueName.HydraSinglePlayer)
                    {
                        waitDialog = new ShowMatchMakingDialog(request.State, isPvp);
                    }
                    else
                    {
                        waitDialog = new ShowSpinner();
                    }
                    executor.Execute(waitDialog);
                    bool waiting = true;
                    // Polls once per frame until either the waiting dialog finishes or the request
                    // completes, whichever comes first.
                    while (waiting)
                    {
                        yield return null;
                        if (waitDialog.Completed)
                        {
                            waiting = false;
                        }
                        else if (request.Completed)
                        {
                            waiting = false;
                        }
                    }
                    // On success the loop ends, because in a do-while continue jumps to the
                    // condition, which is now false. Otherwise keepSelectingDecks is still true,
                    // so deck select opens again, after closing the waiting dialog if the request
                    // failed.
                    ErrorInfo status = request.Status();
                    if (status.Succeeded)
                    {
                        keepSelectingDecks = false;
                        continue;
                    }
                    else if (request.Status().Failed)
                    {
                        waitDialog.Close();
                    }
                }
            } while (keepSelectingDecks);
        }

        /// <summary>
        /// Forwards an interrupt to the deck select dialog only; nothing is interrupted before the
        /// first dialog exists.
        /// </summary>
        void IReceivesInterrupt.Interrupted()
        {
            if (dialog != null)
            {
                dialog.Interrupt();
            }
        }
    }
}
