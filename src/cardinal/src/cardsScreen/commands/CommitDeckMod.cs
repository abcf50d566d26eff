/*
 * Removes copies of one archetype from saved decks. DeckUtil receives the archetype, the owned
 * count and all decks, and fills a map from each affected deck to the number of copies to remove.
 * Each deck's general pile is rebuilt without those copies and saved to the server while a spinner
 * is shown.
 */
using System.Collections;
using System.Collections.Generic;
using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.commands;
using solnerex.core.deck;
using UnityEngine;

namespace cardinal.src.cardsScreen.commands
{
    public class CommitDeckMod : Command
    {
        private readonly ArchetypeID id;
        private readonly uint owned;

        public CommitDeckMod(ArchetypeID id, uint owned)
        {
            this.id = id;
            this.owned = owned;
        }

        protected override IEnumerator execute()
        {
            var decks = Finder.FindOrThrow<Decks>();
            var decksToChange = new Dictionary<DeckComponent, uint>();
            DeckUtil.GetDeckModifications(id, owned, decks, decksToChange);

            // When no deck is affected, no spinner is shown and nothing is saved.
            if (decksToChange.Count > 0)
            {
                var spinner = new cardinal.src.ui.commands.ShowSpinner(0f);
                spinner.Execute();

                foreach (var pair in decksToChange)
                {
                    var modifiedDeck = pair.Key.ToSerializableDeck();
                    {
                        var pile = new List<ArchetypeID>(modifiedDeck.Piles["GeneralPile"]);
                        // Each Remove drops one occurrence, so a count of 2 removes two copies,
                        // and removals beyond the copies present have no effect.
                        for (int i = 0; i < pair.Value; i++)
                        {
                            pile.Remove(id);
                        }
                        modifiedDeck.Piles["GeneralPile"] = pile.ToArray();
                    }
                    var save = new solnerex.core.deck.commands.SaveDeckToServer(modifiedDeck);
                    yield return save;
                    // A failed save is only logged, and the remaining decks are still processed.
                    if (!save.Success)
                    {
                        Debug.LogError("Could not save deck!");
                    }
                }
                // The spinner closes only after every affected deck has been attempted.
                yield return spinner.CloseAndWait();
            }
        }
    }
}
