/*
 * Opens the card information dialog for a clicked archetype, but only once services are loaded and
 * no earlier dialog is still running. start finds the executor and providers and queues their
 * async load. modelChanged resolves the commerce, price, archetype and collection data each time
 * the subscribed model changes. TryShow builds a ShowCardInfo command from that state, hands it
 * this display, and runs it after any pending deck save. GetDialogPrefab records whether the basic
 * prefab was chosen, and ShowingBasicDialog reports that choice while the dialog is busy.
 */
using System;
using System.Collections;
using cardinal.src.cardsScreen.commands;
using cardinal.src.personalProgression.data;
using cardinal.src.dialogs;
using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.commands;
using solnerex.core.commerce;
using solnerex.core.commerce.singles;
using solnerex.core.data.@async;
using solnerex.core.data.composition;
using solnerex.core.events;
using hydra.commerce;
using hydra.deckeditor.commands;
using hydra.deckeditor.data;
using hydra.enums;
using UnityEngine;

namespace cardinal.src.cardsScreen
{
    public class CardInfoDisplay : Subscriber< TotalCollectionData >
    {
        [SerializeField]
        private GameObject basicDialogPrefab = null;

        [SerializeField]
        private GameObject onePathDialogPrefab = null;

        [SerializeField]
        private GameObject twoPathDialogPrefab = null;

        private DeckEditorMode editorMode;
        private CollectionCards collection;
        private cardinal.src.deck.ArchetypeUseProvider usage;

        private CommandExecutor executor;
        private SinglesCommerceProvider singles;
        private SinglesProvider prices;
        private Archetypes archetypes;
        private WalletProvider walletProvider;
        private LevelPerkScheduleProvider levelPerkProvider;
        /// <summary>
        /// Set by GetDialogPrefab and only meaningful while Busy, which is why ShowingBasicDialog
        /// checks both.
        /// </summary>
        private bool usingBasicPrefab;

        public bool Initialized
        {
            get
            {
                // False until start has run, a model is set and the wallet has finished the load
                // queued in start, so TryShow refuses clicks until then.
                return walletProvider != null && model != null && walletProvider.Initialized;
            }
        }

        public bool Allowed
        {
            get
            {
                return Initialized && editorMode.CurrentMode == DeckEditorModes.Collection;
            }
        }

        protected override void start()
        {
            base.start();
            executor = Finder.FindOrThrow< CommandExecutor >();
            walletProvider = Finder.FindOrThrow< WalletProvider >();
            levelPerkProvider = Finder.FindOrThrow< LevelPerkScheduleProvider >();
            usage = Finder.FindOrThrow< cardinal.src.deck.ArchetypeUseProvider >();
            // Loads wallet and archetype usage data asynchronously; Initialized waits only on the
            // wallet's flag.
            executor.Execute( new LoadAsyncData( walletProvider, usage ) );
        }

        protected override void modelChanged()
        {
            base.modelChanged();
            singles = Finder.FindOrThrow< SinglesCommerceProvider >();
            Finder.FindOrThrow< SinglesProvider >( out prices );
            editorMode = model.TryGetOne< DeckEditorMode >();
            archetypes = Finder.FindOrThrow< Archetypes >();
            model.GetOne( out collection );
        }

        public LevelPerkScheduleID GetLevelPerkScheduleID( ArchetypeID id )
        {
            return levelPerkProvider.GetLevelPerkScheduleID( id );
        }

        public bool ShowingBasicDialog
        {
            get
            {
                return Busy && usingBasicPrefab;
            }
        }

        public IDialog GetDialogPrefab( cardinal.src.cardsScreen.data.CardFamilyData family, bool isLevelable )
        {
            // Reset first so a basic choice from a previous call never carries over.
            usingBasicPrefab = false;

            if( !isLevelable )
            {
                usingBasicPrefab = true;
                return basicDialogPrefab.GetMonoInterface< IDialog >();
            }

            // Family size picks the layout: 1 gives the basic dialog, 2 the one-path dialog and 3
            // the two-path dialog, so a family of three stacks opens twoPathDialogPrefab; any
            // other size throws.
            switch( family.Count )
            {
                case 1:
                    usingBasicPrefab = true;
                    return basicDialogPrefab.GetMonoInterface< IDialog >();
                case 2:
                    return onePathDialogPrefab.GetMonoInterface< IDialog >();
                case 3:
                    return twoPathDialogPrefab.GetMonoInterface< IDialog >();
                default:
                    throw new ArgumentOutOfRangeException( "Unexpected family size: " + family.Count );
            }
        }

        /// <summary>
        /// There's a delay between pressing the button and the dialog appearing, so I need this public property to guard against double-clicks.
        /// </summary>
        public bool Busy
        {
            get
            {
                return cardInfo != null && !cardInfo.Completed;
            }
        }

        /// <summary>
        /// Last command started by TryShow; it stays referenced after finishing so Busy can read
        /// Completed.
        /// </summary>
        private ShowCardInfo cardInfo;

        public bool TryShow( ArchetypeID id )
        {
            bool result = false;

            // A click while the previous ShowCardInfo is still running returns false and changes
            // nothing.
            if( Initialized && !Busy )
            {
                collection.RememberedArchetype = id;
                var stacks = model.Stacks;
                // The current stacks and the soul gem wallet entry are passed in together with
                // this display.
                cardInfo = new ShowCardInfo( id, stacks, archetypes, singles, prices, this, walletProvider.Get( CurrencyNames.SoulGems ), usage );
                // saveIfNeeded is chained ahead of cardInfo through Then, so a pending deck save
                // comes before the card info command.
                executor.Execute( saveIfNeeded().Then( cardInfo ) );
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Yields nothing unless a DeckSave exists that can save, has unsaved changes and a
        /// DeckEditorSaveDeck is found; otherwise it forwards every step of the spinner-wrapped
        /// save.
        /// </summary>
        private IEnumerator saveIfNeeded()
        {
            DeckSave deckSave;
            if( model.Composition.TryGetOne< DeckSave >( out deckSave ) && deckSave.CanSave && deckSave.UnsavedChanges )
            {
                DeckEditorSaveDeck deckSaver;
                if( Finder.TryFind< DeckEditorSaveDeck >( out deckSaver ) )
                {
                    var save = deckSaver.SaveDeckCoroutine().WithSpinner();
                    while( save.MoveNext() )
                    {
                        yield return save.Current;
                    }
                }
            }
        }
    }
}
