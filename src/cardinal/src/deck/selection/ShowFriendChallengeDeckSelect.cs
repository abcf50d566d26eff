/*
 * Runs the deck picker for a friend challenge and stores the chosen deck, or null on cancel, in
 * the challenge. Each loop pass shows an interruptible deck-select dialog. If the player asks to
 * edit or create a deck, the command opens the deck editor, waits for the scene to return to the
 * main menu and shows the picker again with that deck preselected. Interrupting the command
 * interrupts whichever dialog is open.
 */
using cardinal.src.social.data;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.providers;
using solnerex.core.deck;
using solnerex.core.ids;
using hydra.deckeditor.commands;
using System.Collections;

namespace cardinal.src.deck.selection
{
    public class ShowFriendChallengeDeckSelect : Command, IReceivesInterrupt
    {
        private readonly FriendChallenge friendChallenge;
        private DeckID autoSelectedDeck;
        /// <summary>
        /// The dialog of the current pass, replaced on every loop and kept so Interrupted can reach
        /// it.
        /// </summary>
        private InterruptableCommand dialog;
        
        public ShowFriendChallengeDeckSelect(DeckID autoSelectedDeck, FriendChallenge friendChallenge)
        {
            this.autoSelectedDeck = autoSelectedDeck;
            this.friendChallenge = friendChallenge;
        }

        protected override IEnumerator execute()
        {
            CommandExecutor executor = Finder.FindOrThrow<CommandExecutor>();

            DeckSelectMode mode = DeckSelectMode.FriendChallenge;

            bool keepSelectingDecks = true;
            do
            {
                var deckSelect = new ShowDeckSelect(mode, autoSelectedDeck, null);
                dialog = deckSelect.WithInterrupt();
                yield return executor.Execute(dialog);

                if (deckSelect.EditRequested)
                {
                    if (deckSelect.IsNewDeckRequested)
                    {
                        // Null is passed both to EditDeck and to the next picker's preselection.
                        autoSelectedDeck = null;
                    }
                    else
                    {
                        autoSelectedDeck = deckSelect.SelectedDeck.DeckID;
                    }

                    keepSelectingDecks = true;
                    SceneChangeModel sceneModel = DataProvider.Get<SceneChangeModel>();
                    yield return CommandUtil.Execute(new EditDeck(autoSelectedDeck, SceneName.MainMenu));

                    // Polled once per frame so the picker is not shown again until the scene model
                    // reports the main menu.
                    while(sceneModel.CurrentScene != SceneName.MainMenu)
                    {
                        yield return null;
                    }
                }
                else if (deckSelect.SelectedDeck == null) // player canceled
                {
                    keepSelectingDecks = false;
                    friendChallenge.SelectedDeckForChallenge = null;
                }
                else
                {
                    SerializableDeck challengeDeck = deckSelect.SelectedDeck.ToSerializableDeck();
                    keepSelectingDecks = false;
                    friendChallenge.SelectedDeckForChallenge = challengeDeck;
                }
            }
            while (keepSelectingDecks);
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
