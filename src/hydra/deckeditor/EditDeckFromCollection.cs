/*
 * Ties the deck being edited to the player's owned collection. deckStacks holds the deck's counts
 * and collectionStacks the owned ones, and both feed the sources, counters and save data gathered
 * in the one DataComposition the editor reads. Load fills deckStacks from a DeckComponent and
 * clears the unsaved flag. MoveToDeck and MoveFromDeck change one count by one and set that flag.
 * AsSerializableDeck turns the counts back into the piles the server takes. MoveToDeck never
 * raises a card past its owned copies, because IsCardAvailable compares owned copies with used
 * ones.
 */
using System.Collections.Generic;
using System.Linq;
using cardinal.src.cardsScreen.data;
using cardinal.src.deckEditor;
using hydra.deckbuilder;
using hydra.deckeditor.data;
using solnerex.core.archetypes;
using solnerex.core.collection;
using solnerex.core.data.composition;
using solnerex.core.deck;

namespace hydra.deckeditor
{
    /// <summary>
    /// Deck editor model for a deck built from the player's collection. A card moves into the deck
    /// while the collection holds more copies than the deck does; the validator chosen by the scene
    /// rules on the deck's size, copies and colours.
    /// </summary>
    public class EditDeckFromCollection : ISavableDeckEditor
    {
        private readonly Archetypes archetypes;
        private readonly DeckConstants constants;
        private readonly DeckPermissionsData permissions;
        private readonly MutableArchetypeStacks deckStacks;
        private readonly CollectionStacks collectionStacks;
        private readonly DeckSource deck;
        private readonly CollectionSource collection;
        private readonly DeckSave save;
        private readonly MutableDeckName name;
        private readonly ReprintCounts reprintCounts;
        private readonly DataComposition model;
        /// <summary>
        /// Null for a new deck. Read by DeckID, and by AsSerializableDeck for the lock flag and the
        /// piles other than the general one.
        /// </summary>
        private DeckComponent loaded;

        public readonly IDeckValidator Validator;

        public EditDeckFromCollection(Archetypes archetypes, Collection owned, DeckConstants constants, DeckPermissionsData permissions, IDeckValidator validator, Decks decks)
        {
            this.archetypes = archetypes;
            this.constants = constants;
            this.permissions = permissions;
            Validator = validator;

            // deckStacks is handed to the deck source, the reprint counts, the colours and each
            // counter below, so they all read the same counts.
            deckStacks = new MutableArchetypeStacks(archetypes, ArchetypeSourceData.Sources.Deck, false);
            deck = new DeckSource(deckStacks);
            // soulMode is shared by premiumMode, the collection's stacks and the model.
            var soulMode = new SoulMode();
            var premiumMode = new PremiumMode(soulMode);
            collectionStacks = new CollectionStacks(archetypes, owned, soulMode, premiumMode);
            collection = new CollectionSource(collectionStacks, true);
            reprintCounts = new ReprintCounts(archetypes, deckStacks);

            // save is built on this editor and shared with the name, the avatar and the done data.
            save = new DeckSave(this);
            var colors = new DeckEditorColorsData(deckStacks);
            // A null permissions object allows every action: rename here, and delete, clone,
            // avatar change and edit below.
            name = new MutableDeckName(colors, save, permissions == null || permissions.AllowRename, decks);
            var countsByCost = new DeckCountsByCost(deckStacks);
            model = new DataComposition(
                new DeckDragState(),
                new DeckEditorMode(DeckEditorModes.Collection),
                countsByCost,
                new DeckTotalCount(deckStacks, validator),
                new DeckCards(deck, true),
                new CollectionCards(collection, DeckEditList.ItemState.Card),
                save,
                name,
                colors,
                soulMode,
                premiumMode,
                new DeleteDeckData(permissions == null || permissions.AllowDelete),
                new CopyDeckData(permissions == null || permissions.AllowClone),
                new DeckCountsByColor(deckStacks),
                new DeckCountsByType(deckStacks),
                new SelectableDeckAvatar(new ValidDeckArt(archetypes, owned, colors), save, permissions == null || permissions.AllowChangeAvatar),
                new ManaCurveData(countsByCost),
                new DeckDoneData(save));
        }

        public DataComposition Composition
        {
            get { return model; }
        }

        public DeckSource Deck
        {
            get { return deck; }
        }

        public CollectionSource Collection
        {
            get { return collection; }
        }

        public ReprintCounts DeckReprintCounts
        {
            get { return reprintCounts; }
        }

        public int TotalDeckCount
        {
            get { return deckStacks.TotalCardCount; }
        }

        /// <summary>
        /// A deck not yet saved has no component, and reads as the empty ID.
        /// </summary>
        public DeckID DeckID
        {
            // DeckEditorSave treats an ID whose Guid equals Guid.Empty as a new deck.
            get { return loaded != null ? loaded.DeckID : new SerializableDeck().DeckID; }
        }

        public bool CanSave
        {
            get { return permissions == null || permissions.AllowEdit; }
        }

        /// <summary>
        /// Loads the deck's general pile; a null deck is a new, empty deck.
        /// </summary>
        public void Load(DeckComponent deckComponent)
        {
            loaded = deckComponent;
            // Cleared first, so a null deck or one without a general pile loads as empty.
            deckStacks.Clear();
            Pile pile;
            if (deckComponent != null && deckComponent.Piles.TryGetValue(DeckConstants.GENERAL_PILE, out pile))
            {
                deckStacks.SetAllCounts(new Dictionary<ArchetypeID, int>(pile));
            }
            if (deckComponent != null)
            {
                name.SetName(deckComponent.Name, false);
            }
            // Loading is not an edit, so the save state starts clean; this also holds after
            // DeckEditorSave reloads a newly created deck.
            save.UnsavedChanges = false;
        }

        /// <summary>
        /// The deck's name and piles as the server takes them: the general pile from the editor,
        /// the other piles as loaded.
        /// </summary>
        public SerializableDeck AsSerializableDeck()
        {
            var result = new SerializableDeck { DeckID = DeckID, Name = name.Name };
            if (loaded != null)
            {
                result.DeckLocked = loaded.DeckLocked;
                foreach (var pair in loaded.Piles)
                {
                    // This also copies the loaded general pile, which is overwritten below with
                    // the editor's counts.
                    result.Piles[pair.Key] = pair.Value.ToArray();
                }
            }
            var cards = new List<ArchetypeID>();
            foreach (var pair in deckStacks.Counts)
            {
                // Each count becomes that many repeated IDs; for example, {A: 2, B: 1} gives A, A,
                // B.
                cards.AddRange(Enumerable.Repeat(pair.Key, pair.Value));
            }
            result.Piles[DeckConstants.GENERAL_PILE] = cards.ToArray();
            return result;
        }

        public bool IsCardAvailable(ArchetypeID card)
        {
            int owned;
            int used;
            // The collection's counts are rebuilt when its Version is read.
            _ = collectionStacks.Version;
            collectionStacks.Counts.TryGetValue(card, out owned);
            deckStacks.Counts.TryGetValue(card, out used);
            // The test is strictly greater: owning 3 copies with 3 in the deck gives false. A card
            // absent from either map counts as 0.
            return owned > used;
        }

        public bool MoveToDeck(ArchetypeID card)
        {
            if (!IsCardAvailable(card))
            {
                return false;
            }
            // Runs only after the check, so a refused move changes nothing and returns false.
            deckStacks.AddToCount(card, 1);
            // Marks the card so the deck list scrolls to it and its stack's burst shows as unread.
            deck.SetAsModified(card);
            save.UnsavedChanges = true;
            return true;
        }

        public bool MoveFromDeck(ArchetypeID card)
        {
            int used;
            deckStacks.Counts.TryGetValue(card, out used);
            // A card not in the deck reads as 0 and is refused.
            if (used < 1)
            {
                return false;
            }
            // Unlike MoveToDeck, removing a card does not mark it as the last one modified.
            deckStacks.AddToCount(card, -1);
            save.UnsavedChanges = true;
            return true;
        }

        public bool CardIsDraggable(ArchetypeStack stack)
        {
            // True only for a stack held by the collection's list or the deck's list.
            return collectionStacks.Stacks.Contains(stack) || deckStacks.Stacks.Contains(stack);
        }

        /// <summary>
        /// Neither signal changes anything in this editor.
        /// </summary>
        void IDeckEditorModel.SignalCollectionPaged()
        {
        }

        void IDeckEditorModel.SignalSoulTrap()
        {
        }
    }
}
