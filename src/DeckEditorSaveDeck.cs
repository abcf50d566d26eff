/*
 * Saves the deck being edited to the server and, when the deck had no ID before the save,
 * registers the saved deck in the local store and points the editor at it. SaveDeck hands
 * SaveDeckCoroutine to the CommandExecutor, and the coroutine waits for the server command before
 * reading its result. Awake must run before a save because the coroutine relies on the Decks store
 * it caches.
 */
using System;
using System.Collections;
using cardinal.data;
using cardinal.src.cardsScreen;
using cardinal.src.cardsScreen.commands;
using cardinal.src.cardsScreen.data;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.deck;
using solnerex.core.deck.commands;
using solnerex.core.ids;
using hydra.deckeditor;
using hydra.deckeditor.data;
using JetBrains.Annotations;
using UnityEngine;
using CommandUtil = solnerex.core.commands.CommandUtil;
using solnerex.core.deck.commands;

internal class DeckEditorSaveDeck : Subscriber<DeckDoneData>
{
    /// <summary>
    /// Deck store cached in Awake; the new-deck branch adds the saved deck here and reads it back.
    /// </summary>
    private Decks decks;


    [UsedImplicitly]
    public DeckEditorSaveDeck()
    {
    }

    private void Awake()
    {
        decks = Finder.FindOrThrow<Decks>();
    }

    public void SaveDeck()
    {
        var executor = Finder.FindOrThrow<CommandExecutor>();
        executor.Execute(SaveDeckCoroutine());
    }

    public IEnumerator SaveDeckCoroutine()
    {
        var saveDeck = new SaveDeckToServer(model.SaveData.DeckEditor.AsSerializableDeck());
        // Waits for the server save to finish before Success or SavedDeck are read.
        yield return CommandUtil.Execute(saveDeck);
        // A deck ID equal to Guid.Empty selects the branch that repoints the editor at the ID the
        // server returned.
        var isNewDeck = (Guid)model.SaveData.DeckEditor.DeckID == Guid.Empty;

        if (saveDeck.Success)
        {
            // Handle new deck case, where we will tell the DeckEditor to start pointing to the new ID instead of a new deck.
            if (isNewDeck)
            {
                // The saved deck is added to the store and then fetched by its new ID, so the
                // provider and the editor are both given the stored component.
                decks.Create(saveDeck.SavedDeck);
                DeckComponent createdDeck;
                decks.All.TryGetValue(saveDeck.SavedDeck.DeckID, out createdDeck);
                Finder.FindOrThrow<EditDeckProvider>().ConfigureForDeck(createdDeck.DeckID);
                ((EditDeckFromCollection)model.SaveData.DeckEditor).Load(createdDeck);
            }
        }
    }
}
