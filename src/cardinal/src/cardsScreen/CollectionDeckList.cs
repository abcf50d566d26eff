/*
 * Keeps a list of deck buttons in step with the Decks collection by polling its Version each frame
 * and rebuilding the whole list when it changes. Decks are sorted with DeckSort and turned into
 * DeckItem views by CardinalListUtil, with this component as the prefab provider, and each item's
 * select mode is reset. Selecting an item runs an EditDeck command for that deck ID with the deck
 * selector scene.
 */
using System.Collections.Generic;
using System.Linq;
using cardinal.src.deck;
using cardinal.src.deck.selection;
using cardinal.src.ui;
using solnerex.core;
using solnerex.core.collection;
using solnerex.core.commands;
using solnerex.core.deck;
using hydra.deckeditor.commands;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.cardsScreen
{
    public class CollectionDeckList : MonoBehaviour, IPrefabProvider< DeckComponent >, ISelectionProvider
    {
        [SerializeField]
        private DeckItem deckPrefab = null;

        public EditDeckFromCardsScene EditDeck { get; private set; }
        private Decks decks;
        private DeckSort sort = null;
        private readonly List< DeckItem > items = new List< DeckItem >();
        private readonly List< DeckComponent > sortedDecks = new List< DeckComponent >();
        private ScrollRect scrollRect;
        private ulong cached;

        private void Start()
        {
            decks = Finder.FindOrThrow< Decks >();
            sort = new DeckSort();
            EditDeck = new EditDeckFromCardsScene();
            scrollRect = GetComponentInParent< ScrollRect >();
        }

        private void Update()
        {
            // When Decks is not initialized the existing buttons are removed, and the version
            // check is skipped for that frame.
            if( !decks.Initialized && items.Count > 0 )
            {
                destroyAll();
            }
            else if( cached != decks.Version )
            {
                // oldSize is read before the rebuild so a shrink can be detected; for example, 5
                // buttons becoming 4 sets the vertical scrollbar value to 1.
                int oldSize = items.Count;
                cached = decks.Version;
                dirtyUpdate();

                if( items.Count < oldSize )
                {
                    // We deleted a deck
                    scrollRect.verticalScrollbar.value = 1.0f;
                }
            }
        }

        private void dirtyUpdate()
        {
            if( decks.Initialized )
            {
                // For now, it seems easier to just destroy the previous button list then create a new one; in some cases, we can avoid the destruction,
                // but it's complicated, so we'll start with this simpler route.
                destroyAll();
                sortedDecks.Clear();
                // Only the values of decks.All are used; sortedDecks is cleared and refilled so it
                // mirrors the current set.
                sortedDecks.AddRange( decks.All.Select( pair => pair.Value ) );
                sortedDecks.Sort( sort );
                CardinalListUtil.GenerateItems( sortedDecks, this, transform, items );

                // When we come back from deck editing, two selection providers might start out selected, which we don't want
                foreach( var deckItem in items )
                {
                    var composition = deckItem.Provider.Data;
                    var selectModeData = composition.TryGetOne< ModeData >();

                    if( selectModeData != null )
                    {
                        selectModeData.Mode = DeckSelectMode.None;
                    }
                }
            }
        }

        private void destroyAll()
        {
            foreach( var item in items )
            {
                // Entries whose objects were already destroyed compare equal to null and are
                // skipped.
                if( item != null )
                {
                    Destroy( item.gameObject );
                }
            }

            items.Clear();
        }

        solnerex.core.data.IView< DeckComponent > IPrefabProvider< DeckComponent >.GetPrefab( DeckComponent datum )
        {
            // Every deck uses the same prefab.
            return deckPrefab;
        }

        void ISelectionProvider.SignalSelected( Component selectedObject )
        {
            var deckItem = selectedObject as DeckItem;

            // Selections of anything other than a DeckItem are ignored.
            if( deckItem != null )
            {
                Finder.FindOrThrow< CommandExecutor >().Execute( new EditDeck( deckItem.Model.DeckID, SceneName.DeckSelector ) );
            }
        }
    }
}
