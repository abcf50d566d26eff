/*
 * Starts a match in a run that has already been joined, letting the player pick a deck first when
 * the run allows it. With deck switching allowed, it shows the deck selector and branches three
 * ways. An edit request opens the deck editor, which returns to the Gauntlet scene; no selection
 * calls the cancel callback; a selected deck requests a match with that deck. Without deck
 * switching, it requests a match with no deck at once. Both match paths call the start callback
 * right after issuing RequestMatch, without waiting for it.
 */
using cardinal.src.deck.selection;
using cardinal.src.matchMaking.commands;
using solnerex.core;
using solnerex.core.asynctournament;
using solnerex.core.asynctournament.commands;
using solnerex.core.commands;
using solnerex.core.deck;
using hydra.deckeditor.commands;
using System;
using System.Collections;

namespace cardinal.src.gauntlet
{
    class PlayGauntletGame : Command
    {
        private readonly AsyncTournamentDefinition tournamentDef;
        private readonly AsyncTournamentProgress progress;
        /// <summary>
        /// Set only on the edit branch, so a caller can tell after completion that the editor was
        /// opened.
        /// </summary>
        public bool EditDeckSelected = false;

        private InterruptableCommand dialog;

        private Action startMatchCallback;
        private Action cancelCallback;

        public PlayGauntletGame(AsyncTournamentDefinition tDef, AsyncTournamentProgress p, Action startMatchCallback, Action cancelCallback)
        {
            this.tournamentDef = tDef;
            this.progress = p;

            // Null callbacks become NOOP, so callers may pass null and execute can call them
            // without checks.
            this.startMatchCallback = startMatchCallback != null ? startMatchCallback : NOOP;
            this.cancelCallback = cancelCallback != null ? cancelCallback : NOOP;
        }

        private void NOOP()
        {

        }

        protected override IEnumerator execute()
        {
            CommandExecutor executor = Finder.FindOrThrow<CommandExecutor>();

            if (tournamentDef.Run.AllowDeckSwitching)
            {
                var deckSelect = new ShowDeckSelect(DeckSelectMode.Gauntlet, null, null);
                dialog = deckSelect.WithInterrupt();
                yield return executor.Execute(dialog);

                if (deckSelect.EditRequested)
                {
                    DeckID autoSelectedDeck;

                    if (deckSelect.IsNewDeckRequested)
                    {
                        // A new-deck request passes a null deck ID to the editor.
                        autoSelectedDeck = null;
                    }
                    else
                    {
                        autoSelectedDeck = deckSelect.SelectedDeck.DeckID;
                    }

                    var editDeck = new EditDeck(autoSelectedDeck, SceneName.Gauntlet);
                    // Neither callback is called on the edit branch.
                    CommandUtil.Execute(editDeck);
                    EditDeckSelected = true;
                }
                else if (deckSelect.SelectedDeck == null)
                {
                    cancelCallback();
                }
                else
                {
                    var requestMatch = new RequestMatch(new StartAsyncTournamentGame(progress.EntryID, deckSelect.SelectedDeck.DeckID));
                    executor.Execute(requestMatch);
                    startMatchCallback();
                }
            }
            else
            {
                var requestMatch = new RequestMatch(new StartAsyncTournamentGame(progress.EntryID, null));
                executor.Execute(requestMatch);
                startMatchCallback();
            }
        }
    }
}
