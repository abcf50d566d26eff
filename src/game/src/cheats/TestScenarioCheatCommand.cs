using solnerex.core;
using solnerex.core.cheats;
using solnerex.core.commands;
using solnerex.core.deck;
using solnerex.core.session;
using cardinal.src.deck.selection;
using Dictionary = System.Collections.Generic.Dictionary<string, string>;

namespace game.src.cheats
{
    /// <summary>
    /// Command for testing specific match configurations from a QA point of view.
    /// </summary>
    class TestScenarioCheatCommand : Command
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        [CheatCommandConstructor("testscenario")]
        public TestScenarioCheatCommand(System.Collections.Generic.IEnumerable<System.Tuple<CheatArgumentDefinition, string>> cheatInput)
        {
            // The argument sequence is stored unevaluated and is only read when
            // getTestScenarioParams runs after a deck has been chosen.
            this.cheatInput = cheatInput;
        }
        private System.Collections.Generic.IEnumerable<System.Tuple<CheatArgumentDefinition, string>> cheatInput;

        protected override System.Collections.IEnumerator execute()
        {
            // Show the deck select UI.
            var deckSelect = new ShowDeckSelect(DeckSelectMode.Story, null);
            // Execution suspends here until the deck select command finishes, so SelectedDeck is
            // read only after the user has chosen or backed out.
            yield return CommandUtil.Execute(deckSelect);

			// Get the results of the deck selection.
            var selectedDeck = deckSelect.SelectedDeck;

			// If a deck was selected, send the cheat command with data for the selected deck.
            if (selectedDeck != null)
            {
                // Collected only once a deck is chosen; if the user backs out, no cheat is sent
                // and the scenario arguments are never read.
                var testScenarioParams = getTestScenarioParams();

				// Add the selected deck id to the data.
                testScenarioParams.Add("deck-id", selectedDeck.DeckID.ToString());
                
				// Send the data to the server.
                SessionProvider session;
                // Throws if no session provider is registered, so the cheat cannot be silently
                // dropped.
                Finder.FindOrThrow(out session);
                session.Write(new ExecuteCheat("TestScenario", testScenarioParams));
            }
        }

        /// <summary>
        /// Gets a dictionary with all cheat-level arguments and their values for the TestScenario cheat.
        /// </summary>
        public Dictionary getTestScenarioParams()
        {
            var result = new Dictionary();

            // Each call throws if its argument is absent from the cheat input, so all five must be
            // supplied.
            addScenarioParam("opponent-deck-id", result);
            addScenarioParam("left-lane-size", result);
            addScenarioParam("right-lane-size", result);
            addScenarioParam("left-lane-rule", result);
            addScenarioParam("right-lane-rule", result);
            
            return result;
        }

        private void addScenarioParam(string suppliedID, Dictionary testScenarioParams)
        {
            // Enumerable.First throws rather than returning null when nothing matches, so the null
            // check below never skips a key.
            var testScenarioCheatCmd = System.Linq.Enumerable.First(cheatInput, x => x.Item1.Name == suppliedID);
            if (testScenarioCheatCmd != null)
                testScenarioParams.Add(suppliedID, testScenarioCheatCmd.Item2);
        }
    }
}
