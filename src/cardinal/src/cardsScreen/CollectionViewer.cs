/*
 * Builds the data model behind the card collection screen once archetypes and the player
 * collection have loaded, then routes card clicks to CardInfoDisplay. Start is a coroutine that
 * waits for the async load and then creates the text, rarity, set, cost and level filters and the
 * soul and premium modes. It wraps these with the stacks in a CollectionSource and publishes them
 * as one DataComposition on the SubscriptionProvider. The deck validator and tutorial interfaces
 * get permissive defaults.
 */
using System.Collections;
using cardinal.cards.data;
using cardinal.preferences;
using cardinal.src.cardsScreen;
using cardinal.src.cardsScreen.data;
using cardinal.src.cardsScreen.paging;
using cardinal.src.dailyGoals;
using cardinal.src.deckEditor.composition.filters;
using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.collection;
using solnerex.core.commands;
using solnerex.core.data.async;
using solnerex.core.data.composition;
using solnerex.core.events;
using solnerex.core.localization;
using game.commerce;
using hydra.adventure;
using hydra.deckeditor.commands;
using hydra.deckeditor.data;
using hydra.deckeditor.tutorials;
using UnityEngine;

namespace cardinal.src.cardsScreen
{
    [RequireComponent( typeof( SubscriptionProvider ) )]
    public class CollectionViewer : MonoBehaviour, IDeckEditorTutorial, IDeckValidator
    {
        SubscriptionProvider provider;
        cardinal.src.cardsScreen.data.CollectionStacks collectionStacks;
        CardInfoDisplay cardInfoDisplay;
        Archetypes archetypes;
        CollectionSource collectionSource;

        void Awake()
        {
            this.provider = GameObjectUtil.GetComponentOrThrow< SubscriptionProvider >( this.gameObject );
        }

        IEnumerator Start()
        {
            var main = Finder.FindOrThrow< solnerex.core.collection.Collection >();
            this.archetypes = Finder.FindOrThrow< Archetypes >();
            this.cardInfoDisplay = Finder.FindOrThrow< CardInfoDisplay >();
            var load = new LoadAsyncData( this.archetypes, main );

            // Each step of the load is yielded, so nothing below runs until archetypes and the
            // collection are ready.
            while( load.MoveNext() )
            {
                yield return load.Current;
            }

            var textFilter = new DeckTextFilter( archetypes, Finder.FindOrThrow< CardinalNewArchetypes >() );
            var rarityFilter = new RarityFilter();
            var set = new CardSetFilter( this.archetypes );
            var costFilter = new CostFilter();
            var levelFilter = new LevelUpFilter();
            var sm = new SoulMode();
            // PremiumMode is built on the same SoulMode instance, and the stacks receive both.
            var premium = new PremiumMode( sm );
            var advanced = new AdvancedFilters( rarityFilter, levelFilter );
            this.collectionStacks = new CollectionViewerStacks( this.archetypes, main, sm, premium );

            // The same filter instances are given to the source and to the published composition.
            this.collectionSource = new CollectionSource( collectionStacks,
                true,
                textFilter,
                rarityFilter,
                set,
                costFilter,
                levelFilter,
                new AllowHiddenCards( Prefs.AllowHiddenCollection.Get() ) );

            var cards = new CollectionCards( this.collectionSource, DeckEditList.ItemState.Card );

            var colors = new ColorTabData( collectionSource );
            this.provider.Data = new DataComposition( cards, textFilter, rarityFilter, set, costFilter, levelFilter, sm, premium, advanced, new TotalCollectionData( collectionStacks ), new MeltAllModel(), colors );
            // The click listener is added only after the data exists, so clicks during loading are
            // not handled.
            this.transform.AddListener< CardClicked >( this.handle );
            // One second after setup, the BuildDeck new-player quest expectation is executed.
            var yielder = new WaitForSeconds( 1f );
            yield return yielder;
            CommandUtil.Execute( new ExpectNewPlayerQuest( "BuildDeck", false ) );
        }

        void OnDestroy()
        {
            this.transform.RemoveListener< CardClicked >( this.handle );
        }

        void handle( CardClicked click )
        {
            // The TryShow result is discarded, so a click while the dialog is busy or not yet
            // initialized has no effect.
            var id = click.Card.GetOne< ArchetypeComponent >().ArchetypeID;
            this.cardInfoDisplay.TryShow( id );
        }

        void IDeckEditorTutorial.EndorseRequest( DeckEditorRequest request, out Coroutine coroutine )
        {
            // No coroutine is returned for any request.
            coroutine = null;
        }

        /// <summary>
        /// Every validation call is delegated to AllowAllDeckValidator.
        /// </summary>
        bool IDeckValidator.CardMaxInDeck( ArchetypeComponent archetype )
        {
            return AllowAllDeckValidator.CardMaxInDeck( archetype );
        }

        bool IDeckValidator.IsAddValid( ArchetypeComponent archetype, out LocalizedString failure )
        {
            return AllowAllDeckValidator.IsAddValid( archetype, out failure );
        }

        bool IDeckValidator.IsRemoveValid( ArchetypeComponent archetype, out LocalizedString failure )
        {
            return AllowAllDeckValidator.IsRemoveValid( archetype, out failure );
        }

        bool IDeckValidator.IsSaveValid( out LocalizedString failure )
        {
            return AllowAllDeckValidator.IsSaveValid( out failure );
        }

        bool IDeckValidator.DeckMeetsMinimumCount()
        {
            return AllowAllDeckValidator.DeckMeetsMinimumCount();
        }

        int IDeckValidator.DeckCountMinimum()
        {
            return AllowAllDeckValidator.DeckCountMinimum();
        }

        int IDeckValidator.DeckColorMaximum()
        {
            return AllowAllDeckValidator.DeckColorMaximum();
        }
    }
}
