/*
 * Buys entry into a gauntlet run. When the run does not allow deck switching, the deck must be
 * chosen now. The deck selector then loops, clearing the GauntletModel on each pass, until the
 * player picks a deck for JoinGauntlet, backs out, or opens an editor that is allowed. Runs that
 * allow deck switching join at once without a deck.
 */
using cardinal.src.deck.selection;
using solnerex.core;
using solnerex.core.asynctournament;
using solnerex.core.commands;
using solnerex.core.deck;
using hydra.deckeditor.commands;
using System.Collections;

namespace cardinal.src.gauntlet
{
    public class PurchaseGauntlet : Command
    {
        private readonly AsyncTournamentDefinition tournamentDef;
        private readonly int currencyName;
        /// <summary>
        /// Updated on the edit branch, so the next pass of the selector preselects the deck that
        /// was being edited.
        /// </summary>
        private DeckID autoSelectedDeck;
        public bool EditDeckSelected = false;

        private InterruptableCommand dialog;

        public PurchaseGauntlet(AsyncTournamentDefinition tDef, int currency, DeckID autoSelectedDeck = null)
        {
            tournamentDef = tDef;
            currencyName = currency;
            this.autoSelectedDeck = autoSelectedDeck;
        }

        protected override IEnumerator execute()
        {
            CommandExecutor executor = Finder.FindOrThrow<CommandExecutor>();

            if (!tournamentDef.Run.AllowDeckSwitching)
            {
                GauntletModel gauntlet = Finder.FindOrThrow<GauntletModel>();
                bool keepSelectingDecks;

                do
                {
                    gauntlet.Clear();

                    var deckSelect = new ShowDeckSelect(DeckSelectMode.Gauntlet, autoSelectedDeck, null);
                    dialog = deckSelect.WithInterrupt();
                    yield return executor.Execute(dialog);

                    if (deckSelect.EditRequested)
                    {
                        if (deckSelect.SelectedDeck == null)
                        {
                            autoSelectedDeck = null;
                        }
                        else
                        {
                            autoSelectedDeck = deckSelect.SelectedDeck.DeckID;
                        }

                        // The tournament, currency and chosen deck are handed to the model before
                        // the editor opens.
                        gauntlet.OpenToPurchase(tournamentDef, currencyName, autoSelectedDeck);

                        var editDeck = new EditDeck(autoSelectedDeck, SceneName.Gauntlet);
                        // When the editor is not allowed, the loop repeats; for example, Allowed
                        // false makes keepSelectingDecks true and shows the selector again.
                        keepSelectingDecks = !editDeck.Allowed;
                        CommandUtil.Execute(editDeck);
                        EditDeckSelected = true;
                    }
                    else if (deckSelect.SelectedDeck == null)
                    {
                        keepSelectingDecks = false;
                    }
                    else
                    {
                        var joinGauntlet = new JoinGauntlet(currencyName, tournamentDef.ID, deckSelect.SelectedDeck.DeckID);
                        // The join is started but not waited on; JoinGauntlet handles its own
                        // error or scene change.
                        executor.Execute(joinGauntlet);

                        keepSelectingDecks = false;
                    }
                } while (keepSelectingDecks);
            }
            else
            {
                var joinGauntlet = new JoinGauntlet(currencyName, tournamentDef.ID);
                executor.Execute(joinGauntlet);
            }
        }
    }
}
