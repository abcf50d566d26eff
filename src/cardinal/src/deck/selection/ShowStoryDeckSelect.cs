/*
 * Chooses a deck for a campaign scenario and, when a deck is chosen, moves into the match.
 * Scenarios with a mandatory deck skip deck select and play unless opened automatically. Otherwise
 * the deck select dialog decides between editing, playing or canceling. Canceled tells the caller
 * that nothing was started, and interrupts are passed to the open dialog.
 */
using System.Collections;
using hydra.deckeditor.commands;
using cardinal.src.campaign.data;
using cardinal.src.dialogs.dataComponents;
using cardinal.src.matchMaking;
using cardinal.src.matchMaking.commands;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.composition;
using cardinal.src.ui.commands;
using solnerex.core.progression;
using solnerex.core.deck;
using solnerex.core.matchmaking;

namespace cardinal.src.deck.selection
{
    public class ShowStoryDeckSelect : Command, IReceivesInterrupt
    {
        private readonly ScenarioComponent scenario;
        private readonly bool isAutoOpen;

        private DeckID autoSelectedDeck;

        private InterruptableCommand dialog;

        public ShowStoryDeckSelect(ScenarioComponent scenario, bool isAutoOpen, DeckID autoSelectedDeck)
        {
            this.scenario = scenario;
            this.isAutoOpen = isAutoOpen;
            this.autoSelectedDeck = autoSelectedDeck;
        }

        public bool Canceled { get; private set; }

        protected override IEnumerator execute()
        {
            CommandExecutor executor = Finder.FindOrThrow<CommandExecutor>();
           
            var play = false;
            SerializableDeck serializedDeck = null;

            if (scenario.GetOne<MandatoryDeckData>().HasMandatoryDeck)
            {
                // No deck is serialized on this path, so MoveToMatch receives null for
                // mandatory-deck scenarios.
                play = !isAutoOpen;
            }
            else
            {             
                var mode = DeckSelectMode.Story;
                var deckSelect = new ShowDeckSelect(mode, autoSelectedDeck, null);
                dialog = deckSelect.WithInterrupt();

                CampaignProvider campaign = Finder.FindOrThrow<CampaignProvider>();

                // Clears campaign state before the dialog opens; an edit request then records
                // where to return through OpenToDeckSelect.
                campaign.Clear();

                yield return executor.Execute(dialog);

                if (deckSelect.EditRequested)
                {
                    // Null asks the editor for a new deck; otherwise the selected deck is edited.
                    DeckID deck = deckSelect.IsNewDeckRequested ? null : deckSelect.SelectedDeck.DeckID;

                    campaign.OpenToDeckSelect(deck);

                    var editDeck = new EditDeck(deck, SceneName.Campaign);
                    yield return executor.Execute(editDeck);
                    // Editing never sets play, so no match starts on this path.
                    if (editDeck.NewDeckDenied)
                    {
                        Canceled = true;
                    }
                }
                else if (deckSelect.SelectedDeck != null)
                {
                    serializedDeck = deckSelect.SelectedDeck.ToSerializableDeck();
                    play = true;
                }
                else
                {
                    Canceled = true;
                }
            }

            MatchmakingProvider matchMaking = Finder.FindOrThrow<MatchmakingProvider>();
            // Skips starting a match if one is already current, even when play is true.
            if (play && matchMaking.Current == null)
            {
                yield return new MoveToMatch(matchMaking, scenario, serializedDeck, false);
            }            
        }

        void IReceivesInterrupt.Interrupted()
        {
            if (dialog != null)
            {
                dialog.Interrupt();
            }
        }
    }
}
