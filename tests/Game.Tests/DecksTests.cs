using System.Collections.Generic;
using System.Linq;
using cardinal.src.cardsScreen;
using cardinal.src.cardsScreen.paging;
using Xunit;
using hydra.attributes;
using hydra.deckeditor;
using solnerex.core.archetypes;
using solnerex.core.attributes;
using solnerex.core.data.composition;
using UnityEngine;
using cardinal.data;
using hydra.enums;
using cardinal.src.deckEditor.composition.filters;
using cardinal.src.deckEditor.composition.components;

namespace Game.Tests
{
    /// <summary>
    /// Model-only tests that build no GameObjects and never reset the player loop, so this class
    /// carries no collection attribute.
    /// </summary>
    public class DecksTests
    {
        // Browsing the collection: 30 cards in pages of 12 give pages 0-11, 12-23 and a short 24-29.
        [Fact]
        public void CollectionPagesStepThroughTheCardsAndJumpToAnItem()
        {
            // The values 0..29 serve as the cards, so a page's contents can be checked by value as
            // well as by count.
            var cards = Enumerable.Range(0, 30).ToList();
            var paging = new PagingModel(0, 0);
            // Resetting to 30 items with 12 per page gives three pages, since 30 / 12 rounds up to
            // 3. Paging starts on the first page, so there is nothing to step back to.
            paging.Reset(cards.Count, 12);
            Assert.False(paging.CanDecrement);
            Assert.True(paging.CanIncrement);

            // Item 27 is on page 27 / 12 = 2, the last page, so the jump reports true and the
            // current page becomes items 24..29.
            Assert.True(paging.PageToIndex(27));
            var page = new List<int>();
            // GetCurrentPage fills a list that the caller passes in instead of returning a new
            // one. Here the list gets the 6 leftover items, 30 - 24.
            paging.GetCurrentPage(cards, page);
            Assert.Equal(Enumerable.Range(24, 6), page);
            Assert.False(paging.CanIncrement);
            // Stepping past the last page throws instead of staying put, so a caller has to check
            // CanIncrement before calling Increment.
            Assert.Throws<System.InvalidOperationException>(() => paging.Increment());

            // Item 3 is on page 3 / 12 = 0. This call reports false, and Index reads 0 afterwards.
            Assert.False(paging.PageToIndex(3));
            Assert.Equal(0, paging.Index);
        }

        // The collection's text filter: whole words from their start, any case, markup skipped.
        [Fact]
        public void TextSearchMatchesWholeWordsAndSkipsMarkup()
        {
            // Sample card text with inline <b> tags around one word, in the form rich card text
            // carries them.
            const string text = "Deal 2 <b>damage</b> to a creature.";
            Assert.True(SearchUtil.CheckWordMatch(text, "deal"));
            Assert.True(SearchUtil.CheckWordMatch(text, "damage"));
            Assert.True(SearchUtil.CheckWordMatch(text, "creature"));
            // "dam" begins "damage" but is not the whole word, so it fails. A search term has to
            // match a complete word.
            Assert.False(SearchUtil.CheckWordMatch(text, "dam"));
            // The same rule rejects a singular term against a plural word: "cat" does not match
            // "cats".
            Assert.False(SearchUtil.CheckWordMatch("Summon cats", "cat"));
        }

        // Picking a deck and AI difficulty before a match: a difficulty above the unlocked cap is
        // lowered to it, and Practice with casual switched off selects the ranked versus mode.
        [Fact]
        public void DeckSelectCapsTheDifficultyAndPicksTheVersusMode()
        {
            // The arguments are the Play mode, an empty deck list, null, Hard as the requested
            // difficulty, Practice as the versus mode, Medium as the cap, and the two switches.
            // The Medium result shows that the cap wins over the request.
            var data = cardinal.src.deck.selection.DeckSelectModel.Create(
                cardinal.src.deck.selection.DeckSelectMode.Play,
                new List<solnerex.core.deck.DeckComponent>(), null,
                AIDifficulties.Hard, cardinal.src.deck.selection.DeckSelectModel.Modes.Practice, AIDifficulties.Medium,
                allowRanked: true, allowCasual: false);
            // The created composition hands out each choice as its own component by type through
            // GetOne.
            var difficulty = data.GetOne<cardinal.src.deck.selection.SelectedAIDifficulty>();
            Assert.Equal(AIDifficulties.Medium, difficulty.Selected);
            var versus = data.GetOne<cardinal.src.deck.selection.SelectedVersusMode>();
            // Casual is turned off here, so the choice is reported as ranked while Mode still
            // reads Practice.
            Assert.True(versus.IsRanked);
            Assert.Equal(cardinal.src.deck.selection.DeckSelectModel.Modes.Practice, versus.Mode);
        }
    }

    /// <summary>
    /// Collection-view tests built on a real Archetypes component, placed in the Engine collection
    /// with the other engine-bound classes.
    /// </summary>
    [Collection("Engine")]
    public class DeckEditorTests
    {
        /// <summary>
        /// Gives each test card a fixed display name through NameLookup, so ordering and filtering
        /// can be checked by name.
        /// </summary>
        class Name : NameLookup
        {
            readonly string text;
            public Name(string text) { this.text = text; }
            protected override string name() { return text; }
        }

        /// <summary>
        /// An archetype source held in memory. Tests add to the public all dictionary, and All
        /// wraps it in a new ReadOnlyDictionary on each read. It always reports itself initialized,
        /// and Request does nothing.
        /// </summary>
        internal class Source : IArchetypeSource
        {
            public readonly System.Collections.Generic.Dictionary<ArchetypeID, ArchetypeComponent> all = new System.Collections.Generic.Dictionary<ArchetypeID, ArchetypeComponent>();
            public ReadOnlyDictionary<ArchetypeID, ArchetypeComponent> All { get { return new ReadOnlyDictionary<ArchetypeID, ArchetypeComponent>(all); } }
            public bool Initialized { get { return true; } }
            /// <summary>
            /// Version stays at 1 however many cards are added to all.
            /// </summary>
            public ulong Version { get { return 1; } }
            public void Request() { }
        }

        /// <summary>
        /// Builds a card archetype with the given colours, cost and set number and registers it in
        /// source. A null cost or set leaves that attribute null, and passing no colours gives an
        /// empty array, which the colour tabs treat like an uncoloured card.
        /// </summary>
        internal static ArchetypeComponent card(Source source, string name, int? cost, int? set = null, params Colors[] colors)
        {
            var attributes = new MutableAttributes();
            attributes.GetAttribute(HydraAttributes.HydraColorList).Value = colors;
            attributes.GetAttribute(HydraAttributes.HydraCost).Value = cost;
            attributes.GetAttribute(HydraAttributes.SetNumber).Value = set;
            var archetype = new ArchetypeComponent(new ArchetypeID(System.Guid.NewGuid()), attributes);
            // The composition is not stored anywhere. Building it links the parts, so later
            // archetype.GetOne calls can find the name, set and colour data.
            new DataComposition(new DataComponent[] { archetype, new Name(name), new HydraCardSetData(attributes), new AttributeColorData(((ReadOnlyAttributes)attributes).GetAttribute(HydraAttributes.HydraColorList)) });
            // Dictionary.Add throws on a duplicate key; each card gets a fresh Guid, so its ID is
            // always new.
            source.all.Add(archetype.ArchetypeID, archetype);
            return archetype;
        }

        // The collection in the deck editor lists its stacks by cost (none counts as 0), then name.
        [Fact]
        public void SortedCollectionListsCardsByCostThenName()
        {
            // Resets the engine loop before any GameObject is made, so this test's components are
            // the ones receiving frames.
            PlayerLoop.Reset();
            var source = new Source();
            // Archetypes is a MonoBehaviour, so it needs a GameObject; SetSource then points it at
            // the cards added below.
            var archetypes = new GameObject("session").AddComponent<Archetypes>();
            archetypes.SetSource(source);
            // The costs are 3, 3, none, 7 and 1. Spark has no cost and counts as 0, so it comes
            // before ant at 1. Bear and Wolf share cost 3 and are ordered by name.
            var cards = new[] { card(source, "Wolf", 3), card(source, "Bear", 3), card(source, "Spark", null), card(source, "Giant", 7), card(source, "ant", 1) };
            var stacks = new MutableArchetypeStacks(archetypes, ArchetypeSourceData.Sources.Collection, false);
            // Every card gets two copies, so the total below is a sum of copies, not of distinct
            // cards.
            foreach (var archetype in cards)
                stacks.SetCount(archetype.ArchetypeID, 2);

            var collection = new CollectionSource(stacks, true);
            // Each item is an ArchetypeStack, and the name is reached through the stack's
            // archetype.
            Assert.Equal(new[] { "Spark", "ant", "Bear", "Wolf", "Giant" },
                collection.Items.Select(item => item.GetOne<ArchetypeStack>().Archetype.GetOne<NameLookup>().Name));
            // TotalCardCount sums the copies: 5 cards times 2 copies gives 10.
            Assert.Equal(10, collection.TotalCardCount);
        }

        // The collection's set filter: the sets on offer (multi-set products left out), and a
        // chosen set narrows the items; the counts stay those of the whole collection.
        [Fact]
        public void SetFilterNarrowsTheCollectionToTheChosenSets()
        {
            PlayerLoop.Reset();
            var source = new Source();
            var archetypes = new GameObject("session").AddComponent<Archetypes>();
            archetypes.SetSource(source);
            // The sets are 2, 1, 2, the multi-set product marker, and none. The filter offers only
            // 1 and 2, leaving out Box and the setless Token.
            var cards = new[] { card(source, "Wolf", 3, 2), card(source, "Bear", 2, 1), card(source, "Spark", 1, 2), card(source, "Box", 0, HydraCardSetData.Set_MultiSetProduct), card(source, "Token", 0) };
            var stacks = new MutableArchetypeStacks(archetypes, ArchetypeSourceData.Sources.Collection, false);
            foreach (var archetype in cards)
                stacks.SetCount(archetype.ArchetypeID, 1);
            // The filter reads set numbers through archetypes. Handing it to CollectionSource lets
            // toggles on it narrow Items.
            var sets = new CardSetFilter(archetypes);
            var collection = new CollectionSource(stacks, true, sets);

            Assert.Equal(new[] { 1, 2 }, sets.SetList.ToArray());
            // No set is chosen yet, so all five cards are listed, Box and Token included.
            Assert.Equal(5, collection.Items.Count);

            // This FilteredCardSetData is built for set 2 on the same filter and is not kept.
            // Toggling it on chooses set 2 in sets, and that choice is what narrows the
            // collection.
            new FilteredCardSetData(sets, 2).Toggle(true);
            // Set 2 holds Spark at cost 1 and Wolf at cost 3, so the cost order puts Spark first.
            Assert.Equal(new[] { "Spark", "Wolf" },
                collection.Items.Select(item => item.GetOne<ArchetypeStack>().Archetype.GetOne<NameLookup>().Name));
            // The total ignores the filter and stays at 5, one copy of each card.
            Assert.Equal(5, collection.TotalCardCount);

            // A second object for the same set turns the choice off again, and all five items come
            // back.
            new FilteredCardSetData(sets, 2).Toggle(false);
            Assert.Equal(5, collection.Items.Count);
        }

        // The collection's colour tabs: one colour goes to its tab, several to Multicolor, none to
        // Neutral; the first tab with cards is selected, and empty tabs can't be.
        [Fact]
        public void ColourTabsSplitTheCollectionByColour()
        {
            PlayerLoop.Reset();
            var source = new Source();
            var archetypes = new GameObject("session").AddComponent<Archetypes>();
            archetypes.SetSource(source);
            // Wolf is Agility only. Ogre has two real colours and goes to Multicolor. Bear lists
            // Agility with Neutral yet lands on the Agility tab, so Neutral does not count as a
            // second colour. Gear has no colour and goes to Neutral.
            var cards = new[] { card(source, "Wolf", 3, 1, Colors.Agility), card(source, "Ogre", 4, 1, Colors.Strength, Colors.Agility),
                card(source, "Bear", 2, 1, Colors.Agility, Colors.Neutral), card(source, "Gear", 1, 1) };
            var stacks = new MutableArchetypeStacks(archetypes, ArchetypeSourceData.Sources.Collection, false);
            foreach (var archetype in cards)
                stacks.SetCount(archetype.ArchetypeID, 1);
            // The tabs split the collection's items by colour and expose the chosen tab's items as
            // FilteredCollection.
            var tabs = new cardinal.src.cardsScreen.paging.ColorTabData(new CollectionSource(stacks, true));

            Assert.Equal(cardinal.src.cardsScreen.paging.ColorTabs.Agility, tabs.GetSelectedTab());
            // Bear at cost 2 is listed before Wolf at cost 3.
            Assert.Equal(new[] { "Bear", "Wolf" }, tabs.FilteredCollection.Select(item => item.GetOne<ArchetypeStack>().Archetype.GetOne<NameLookup>().Name));
            // No card is Strength alone, so the Strength tab is empty and the selection stays on
            // Agility.
            tabs.SelectTab(cardinal.src.cardsScreen.paging.ColorTabs.Strength);
            Assert.Equal(cardinal.src.cardsScreen.paging.ColorTabs.Agility, tabs.GetSelectedTab());
            tabs.SelectTab(cardinal.src.cardsScreen.paging.ColorTabs.Multicolor);
            Assert.Equal("Ogre", tabs.FilteredCollection.Single().GetOne<ArchetypeStack>().Archetype.GetOne<NameLookup>().Name);
            tabs.SelectTab(cardinal.src.cardsScreen.paging.ColorTabs.Neutral);
            Assert.Equal("Gear", tabs.FilteredCollection.Single().GetOne<ArchetypeStack>().Archetype.GetOne<NameLookup>().Name);
        }

        // The deck editor's view toggles, saved as on in the scene, wake switched off and locked
        // before any model is given to them, without error.
        [Fact]
        public void ViewTogglesSavedOnWakeOffAndLocked()
        {
            PlayerLoop.Reset();
            // Collects the text of any exception logged while the buttons start up; other log
            // types are ignored.
            var errors = new List<string>();
            System.Action<string, LogType> heard = (text, type) => { if (type == LogType.Exception) errors.Add(text); };
            // The handler is removed in finally, so a failing assert does not leave it attached to
            // the static event for later tests.
            Debug.Logged += heard;
            try
            {
                // Both button types are set up the same way, each on its own GameObject named
                // after the type.
                foreach (var kind in new[] { typeof(cardinal.src.deckEditor.composition.uguiRenderer.CardModeButton), typeof(cardinal.src.deckEditor.composition.uguiRenderer.ViewAllButton) })
                {
                    var go = new GameObject(kind.Name);
                    // The object is inactive while its components are added. Unity holds back
                    // Awake and OnEnable until activation, so the private field below is filled
                    // before the button starts.
                    go.SetActive(false);
                    var toggle = go.AddComponent<UnityEngine.UI.Toggle>();
                    // The toggle starts on, as it would be saved in a scene, so the asserts show
                    // that the button turned it off.
                    toggle.isOn = true;
                    // AddComponent(kind) returns the new button, and reflection sets its
                    // non-public instance field named toggle. Renaming that field makes this line
                    // fail at run time.
                    kind.GetField("toggle", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(go.AddComponent(kind), toggle);
                    // Activation runs the button's start-up with no model given to it yet.
                    go.SetActive(true);
                    Assert.False(toggle.isOn);
                    Assert.False(toggle.interactable);
                }
            }
            finally
            {
                Debug.Logged -= heard;
            }
            // Checked after the handler is removed, so nothing is still adding to the list.
            Assert.Empty(errors);
        }
    }
    /// <summary>
    /// Deck naming, deletion, difficulty and versus choice, using Decks fed by the DeckList below.
    /// </summary>
    [Collection("Engine")]
    public class DeckChoiceTests
    {
        /// <summary>
        /// Attribute definition created once from a bare number and shared by every deck that
        /// DeckList creates, for reading the deck name.
        /// </summary>
        private static readonly solnerex.core.attributes.AttributeDefinition<solnerex.core.localization.LocalizableText> DeckNameAttribute = new solnerex.core.attributes.AttributeDefinition<solnerex.core.localization.LocalizableText>(201);

        /// <summary>
        /// A deck source held in memory. Create turns a serialized deck into a DeckComponent with
        /// its piles and lock state, links a DeckNameData to it, stores it by ID and calls
        /// markDirty. All wraps the stored decks in a new read-only dictionary on each read.
        /// </summary>
        internal sealed class DeckList : VersionedModel, solnerex.core.deck.IDeckSource
        {
            private readonly Dictionary<solnerex.core.deck.DeckID, solnerex.core.deck.DeckComponent> decks = new Dictionary<solnerex.core.deck.DeckID, solnerex.core.deck.DeckComponent>();
            public ReadOnlyDictionary<solnerex.core.deck.DeckID, solnerex.core.deck.DeckComponent> All { get { return new ReadOnlyDictionary<solnerex.core.deck.DeckID, solnerex.core.deck.DeckComponent>(decks); } }
            public bool Initialized { get { return true; } }
            public void Request() { }

            public solnerex.core.deck.DeckComponent Create(solnerex.core.deck.SerializableDeck deck)
            {
                var component = new solnerex.core.deck.DeckComponent(deck.DeckID, deck.Name, solnerex.core.deck.Pile.GetPiles(deck), deck.DeckLocked, deck.Attributes);
                // DeckNameData reads the name attribute from the deck's own attributes through the
                // read-only cast.
                new DataComposition(new DataComponent[] { component, new solnerex.core.deck.DeckNameData(((ReadOnlyAttributes)component).GetAttribute(DeckNameAttribute)) });
                // Assigning by index replaces a deck with the same ID instead of throwing, as Add
                // would.
                decks[component.DeckID] = component;
                markDirty();
                return component;
            }
        }

        // A new or copied deck's name is made unique: a taken name gets the next free number,
        // an existing number counts on, and a long name is cut so the whole stays 24 characters.
        [Fact]
        public void ANewDecksNameGetsTheNextFreeNumber()
        {
            PlayerLoop.Reset();
            var decks = new GameObject("session").AddComponent<solnerex.core.deck.Decks>();
            decks.SetSource(new DeckList());
            // The taken names are Red, Red(2), Blue(3) and one 24 characters long; the decks have
            // no piles.
            foreach (var name in new[] { "Red", "Red(2)", "Blue(3)", "Twenty-four letters long" })
                decks.Create(new solnerex.core.deck.SerializableDeck { DeckID = new solnerex.core.deck.DeckID(System.Guid.NewGuid()), Name = name, Attributes = new MutableAttributes(null), Piles = new Dictionary<string, ArchetypeID[]>() });
            var names = new cardinal.src.deck.DeckNameUniquifier(decks);

            // Red and Red(2) are both taken, so the next free number is 3.
            Assert.Equal("Red(3)", names.Uniquify("Red"));
            // Blue(3) is itself taken, and its number counts on to 4 instead of starting again at
            // 2.
            Assert.Equal("Blue(4)", names.Uniquify("Blue(3)"));
            // A name nobody has comes back unchanged.
            Assert.Equal("Green", names.Uniquify("Green"));
            // The suffix "(2)" adds 3 characters, so the base is cut from 24 to 21, "Twenty-four
            // letters l", and the result is again 24 long.
            Assert.Equal("Twenty-four letters l(2)", names.Uniquify("Twenty-four letters long"));
            // An empty name is refused with ArgumentException instead of being given a number.
            Assert.Throws<System.ArgumentException>(() => names.Uniquify(""));
        }

        /// <summary>
        /// Every member of this editor returns a fixed value except DeckID, and AsSerializableDeck
        /// throws, so DeckSave gets only the deck ID from it.
        /// </summary>
        private sealed class Editor : ISavableDeckEditor
        {
            public solnerex.core.deck.DeckID DeckID { get; set; }
            public DataComposition Composition { get { return null; } }
            public bool CanSave { get { return true; } }
            public int TotalDeckCount { get { return 0; } }
            public cardinal.src.cardsScreen.data.ReprintCounts DeckReprintCounts { get { return null; } }
            public solnerex.core.deck.SerializableDeck AsSerializableDeck() { throw new System.NotSupportedException(); }
            public bool IsCardAvailable(ArchetypeID card) { return false; }
            public bool MoveToDeck(ArchetypeID card) { return false; }
            public bool MoveFromDeck(ArchetypeID card) { return false; }
            public bool CardIsDraggable(ArchetypeStack stack) { return false; }
            public void SignalCollectionPaged() { }
            public void SignalSoulTrap() { }
        }

        // Renaming a deck in its name field: a name another deck has gets the next free number,
        // the deck's own name is kept, and the save is flagged; a blank name goes back to the
        // colour-made name.
        [Fact]
        public void RenamingADeckKeepsItsNameUniqueAndFlagsTheSave()
        {
            PlayerLoop.Reset();
            new GameObject("events").AddComponent<UnityEngine.EventSystems.EventSystem>();
            var decks = new GameObject("session").AddComponent<solnerex.core.deck.Decks>();
            decks.SetSource(new DeckList());
            var mine = new solnerex.core.deck.DeckID(System.Guid.NewGuid());
            // Two decks: Red has its own new ID, and Mine has the ID the save below is tied to.
            foreach (var pair in new[] { ("Red", new solnerex.core.deck.DeckID(System.Guid.NewGuid())), ("Mine", mine) })
                decks.Create(new solnerex.core.deck.SerializableDeck { DeckID = pair.Item2, Name = pair.Item1, Attributes = new MutableAttributes(null), Piles = new Dictionary<string, ArchetypeID[]>() });
            // The save is tied to mine, so renaming to Mine's own name does not count as a clash.
            var save = new hydra.deckeditor.data.DeckSave(new Editor { DeckID = mine });
            var colors = new MutableAttributes();
            colors.GetAttribute(HydraAttributes.HydraColorList).Value = new[] { Colors.Strength };
            // The name model gets a colour list holding only Strength, the save, true, and the
            // decks to check for clashes. The colour list is what a blank name falls back to.
            var name = new cardinal.src.cardsScreen.data.MutableDeckName(new AttributeColorData(((ReadOnlyAttributes)colors).GetAttribute(HydraAttributes.HydraColorList)), save, true, decks);

            var dialog = new GameObject("deckInfo");
            // The parent's SubscriptionProvider passes its Data to the child DeckNameInput once
            // frames run.
            var provider = dialog.AddComponent<SubscriptionProvider>();
            var field = new GameObject("name");
            field.transform.SetParent(dialog.transform);
            var input = field.AddComponent<UnityEngine.UI.InputField>();
            field.AddComponent<solnerex.core.ui.ugui.tooltips.StringTooltipSource>();
            field.AddComponent<cardinal.src.cardsScreen.DeckNameInput>();
            provider.Data = new DataComposition(name);
            // Two frames are stepped after Data is set, before the input is used, as in the other
            // dialog tests here.
            PlayerLoop.Frame();
            PlayerLoop.Frame();
            Assert.True(input.interactable);

            // The surrounding spaces are trimmed. Mine is this deck's own name, so it is kept
            // without a number, and the change is flagged for saving.
            input.onEndEdit.Invoke(" Mine ");
            Assert.Equal("Mine", name.Name);
            Assert.True(save.UnsavedChanges);
            // Red belongs to the other deck, so the next free number, 2, is added.
            input.onEndEdit.Invoke("Red");
            Assert.Equal("Red(2)", name.Name);
            // A name of only spaces trims to empty, and the name switches back to the one made
            // from the colours.
            input.onEndEdit.Invoke("  ");
            Assert.True(name.NameIsAutoGenerated);
        }

        // Deleting a deck from its info dialog: the trash button works only for a deck that may be
        // deleted, and one click asks for the delete and disables the button.
        [Fact]
        public void TheTrashButtonAsksOnceToDeleteADeletableDeck()
        {
            PlayerLoop.Reset();
            var dialog = new GameObject("deckInfo");
            var provider = dialog.AddComponent<SubscriptionProvider>();
            var trash = new GameObject("trash");
            trash.transform.SetParent(dialog.transform);
            var button = trash.AddComponent<UnityEngine.UI.Button>();
            trash.AddComponent<cardinal.src.cardsScreen.DeleteDeckButton>();

            // DeleteDeckData(false) is a deck that may not be deleted.
            var locked = new cardinal.src.cardsScreen.data.DeleteDeckData(false);
            provider.Data = new DataComposition(locked);
            PlayerLoop.Frame();
            PlayerLoop.Frame();
            Assert.False(button.interactable);

            var deletable = new cardinal.src.cardsScreen.data.DeleteDeckData(true);
            // Replacing Data switches the model the button follows; one frame is enough for the
            // button to pick up the change.
            provider.Data = new DataComposition(deletable);
            PlayerLoop.Frame();
            Assert.True(button.interactable);
            // Invoking onClick directly runs the listeners without any pointer input.
            button.onClick.Invoke();
            Assert.True(deletable.DeleteRequested);
            // The button disables itself after one request, so a second click cannot ask again.
            Assert.False(button.interactable);
        }

        // Picking the AI difficulty: a saved difficulty above what the account unlocked is lowered
        // to it, and only the unlocked buttons can be pressed; a locked one says why.
        [Fact]
        public void OnlyUnlockedDifficultiesCanBePicked()
        {
            PlayerLoop.Reset();
            var dialog = new GameObject("deckSelect");
            // The dialog is inactive while the private button fields are filled, so
            // DeckSelectDifficulties wakes with them already set.
            dialog.SetActive(false);
            var provider = dialog.AddComponent<SubscriptionProvider>();
            var difficulties = dialog.AddComponent<cardinal.src.deck.selection.DeckSelectDifficulties>();
            var buttons = new Dictionary<string, UnityEngine.UI.Button>();
            foreach (var name in new[] { "easyButton", "mediumButton", "hardButton" })
            {
                var button = new GameObject(name);
                button.transform.SetParent(dialog.transform);
                buttons[name] = button.AddComponent<UnityEngine.UI.Button>();
                button.AddComponent<solnerex.core.ui.ugui.tooltips.StringTooltipSource>();
                // Each GameObject's name matches the private field it fills, so the loop sets
                // easyButton, mediumButton and hardButton in turn.
                typeof(cardinal.src.deck.selection.DeckSelectDifficulties).GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(difficulties, buttons[name]);
            }
            dialog.SetActive(true);
            // With no model bound yet, even the easy button cannot be pressed.
            Assert.False(buttons["easyButton"].interactable);

            // The saved difficulty is Hard, and the account has unlocked up to Medium.
            var selected = new cardinal.src.deck.selection.SelectedAIDifficulty(AIDifficulties.Hard, AIDifficulties.Medium);
            provider.Data = new DataComposition(selected);
            PlayerLoop.Frame();
            PlayerLoop.Frame();

            // Binding lowers the selection from Hard to Medium, the highest unlocked level.
            Assert.Equal(AIDifficulties.Medium, selected.Selected);
            Assert.True(buttons["easyButton"].interactable);
            Assert.True(buttons["mediumButton"].interactable);
            Assert.False(buttons["hardButton"].interactable);
            // The locked button's tooltip is set to a localization key, and the test compares the
            // key itself.
            Assert.Equal("deckselect.hard.locked.reason", buttons["hardButton"].GetComponent<solnerex.core.ui.ugui.tooltips.StringTooltipSource>().TooltipString);
        }

        /// <summary>
        /// Builds each account the way HydraAccountProvider.Create does and adds CurrentRankData to
        /// its composition, so rank data sits on the account.
        /// </summary>
        private sealed class RankedAccounts : solnerex.core.account.IAccountFactory
        {
            public solnerex.core.account.AccountComponent Create(solnerex.core.account.SerializableAccount account)
            {
                var component = hydra.data.account.HydraAccountProvider.Create(account);
                component.Composition.Add(new cardinal.src.ranked.CurrentRankData(component.Attributes));
                return component;
            }
        }

        // The deck picker in its dialog: the player switches to ranked, and the command reports
        // the ranked choice once the dialog has closed.
        [Fact]
        public void TheDeckPickerReportsARankedChoiceAfterItsDialogCloses()
        {
            PlayerLoop.Reset();
            // Clears Finder's cached lookups, so objects found in earlier tests are not returned
            // here.
            solnerex.core.Finder.ClearCache();
            solnerex.core.data.ReflectionTypeInitializer.Initialize();
            // PLAYERPREFS_FILE is pointed at a new temp file for this test, and the previous value
            // is put back in finally.
            string previous = System.Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
            System.Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.Guid.NewGuid() + ".json"));
            try
            {
                // Builds the dialog scene that ShellTests sets up, then finds its CommonDialogs.
                ShellTests.dialogScene();
                var common = CommonDialogs.Find();
                // The private deckSelect prefab field is set to the message prefab, so the command
                // opens a plain dialog whose data the test then edits.
                typeof(CommonDialogs).GetField("deckSelect", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(common, common.MessagePrefab);
                var session = new GameObject("session").AddComponent<solnerex.core.session.SessionProvider>();
                session.gameObject.AddComponent<MemoryWatchdog>();
                session.gameObject.AddComponent<solnerex.core.switchboard.FeatureSwitchboard>();
                session.gameObject.AddComponent<solnerex.core.deck.Decks>().SetSource(new DeckList());
                var accounts = session.gameObject.AddComponent<solnerex.core.account.AccountProvider>();
                accounts.SetFactory(new RankedAccounts());
                // The account starts with an empty attribute set built on the Zen definitions.
                accounts.Initialize(new solnerex.core.account.SerializableAccount { Attributes = new MutableAttributes(zen.attributes.ZenAttributes.Definitions) });
                session.gameObject.AddComponent<solnerex.core.settings.serverSettings.storage.WargServerSettingStorage>();
                session.gameObject.AddComponent<cardinal.src.ranked.RankProvider>().SetSource(new cardinal.src.ranked.WargRankedSource(session, accounts));
                // The ranks table is dispatched as an offline message, as if the server had sent
                // it, and the following frame lets RankProvider handle it.
                session.DispatchOfflineMessage(global::JSON.Deserialize("{\"name\":\"RankedSystemRanksTable\",\"value\":{\"ranks\":[{\"rankNum\":1,\"minProgressToAchieve\":0,\"rewards\":[]}],\"map\":{\"0\":200,\"1\":105,\"2\":100,\"3\":0},\"firstSerpentRank\":2}}"), true);
                PlayerLoop.Frame();

                // The command opens the picker for a friend challenge, with null as its second
                // argument.
                var pick = new cardinal.src.deck.selection.ShowDeckSelect(cardinal.src.deck.selection.DeckSelectMode.FriendChallenge, null);
                solnerex.core.Finder.FindOrThrow<solnerex.core.commands.CommandExecutor>().Execute(pick);
                cardinal.src.dialogs.Dialog dialog = null;
                // Waits up to 20 frames for an active dialog; the assignment inside the lambda
                // keeps the one found.
                Assert.True(PlayerLoop.RunUntil(() => (dialog = UnityEngine.Object.FindObjectsOfType<cardinal.src.dialogs.Dialog>().FirstOrDefault(d => d.gameObject.activeInHierarchy)) != null, 20));
                var frame = dialog.GetComponentInChildren<cardinal.src.dialogs.DialogFrame>();
                // The open animation is completed by hand: the content is shown and the open is
                // signalled, after which the dialog reaches Open.
                frame.ShowContent();
                frame.SignalOpenComplete();
                Assert.True(PlayerLoop.RunUntil(() => dialog.State == cardinal.src.dialogs.DialogState.Open, 20));
                var data = dialog.GetComponent<SubscriptionProvider>().Data;
                // The ranked switch is set directly on the dialog's data, in place of the player's
                // click.
                data.GetOne<cardinal.src.deck.selection.SelectedVersusMode>().IsRanked = true;
                dialog.Close();
                // Close waits for the frame's closing state, and SignalCloseComplete ends it so
                // the command can complete.
                Assert.True(PlayerLoop.RunUntil(() => frame.State == cardinal.src.dialogs.DialogState.Closing, 20));
                frame.SignalCloseComplete();
                Assert.True(PlayerLoop.RunUntil(() => pick.Completed, 20));

                Assert.True(pick.IsRankedSelected);
            }
            finally
            {
                // Resetting the loop again keeps this test's dialogs and session from running in
                // later tests.
                PlayerLoop.Reset();
                System.Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", previous);
            }
        }
    }

    /// <summary>
    /// Checks which owned products the pack-opening screen counts, using a collection filled by a
    /// dispatched message.
    /// </summary>
    [Collection("Engine")]
    public class PackOpeningTests
    {
        /// <summary>
        /// Builds a pack product. A null openableOn leaves the date null and adds no OpenableData,
        /// which keeps that product out of the owned packs.
        /// </summary>
        static ArchetypeComponent product(DeckEditorTests.Source source, long? openableOn)
        {
            var attributes = new MutableAttributes();
            attributes.GetAttribute(HydraAttributes.ProductType).Value = ProductTypes.Packs;
            // The milliseconds become a WargTime. The cast to the nullable type lets the
            // conditional return null for a missing date.
            attributes.GetAttribute(HydraAttributes.OpenableOnDate).Value = openableOn == null ? (solnerex.core.wargServer.WargTime?)null : solnerex.core.wargServer.WargTime.FromMilliseconds(openableOn.Value);
            var archetype = new ArchetypeComponent(new ArchetypeID(System.Guid.NewGuid()), attributes);
            var parts = new List<DataComponent> { archetype, new HydraProductData(attributes.GetAttribute(HydraAttributes.ProductType), archetype.ArchetypeID.ToString(), 1, attributes) };
            if (openableOn != null)
                parts.Add(new OpenableData(attributes.GetAttribute(HydraAttributes.OpenableOnDate)));
            new DataComposition(parts.ToArray());
            source.all.Add(archetype.ArchetypeID, archetype);
            return archetype;
        }

        // The pack opening screen's owned packs: only owned products with an opening date count,
        // and a pack opens once the server time reaches that date.
        [Fact]
        public void OwnedPacksCountOwnedOpenableProducts()
        {
            PlayerLoop.Reset();
            solnerex.core.data.ReflectionTypeInitializer.Initialize();
            var source = new DeckEditorTests.Source();
            var session = new GameObject("session").AddComponent<solnerex.core.session.SessionProvider>();
            var archetypes = session.gameObject.AddComponent<Archetypes>();
            archetypes.SetSource(source);
            var collection = session.gameObject.AddComponent<solnerex.core.collection.Collection>();
            collection.SetSource(new solnerex.core.collection.WargCollectionSource(session));
            // pack opens at 1000 ms and later at 5000. other has no date. notOwned opens at 1000
            // but is never given a count.
            var pack = product(source, 1000);
            var later = product(source, 5000);
            var other = product(source, null);
            var notOwned = product(source, 1000);
            // Owned counts arrive as a CollectionCountFound message: pack has 2 tradable and 1
            // not, later has 1, and other has 4.
            session.DispatchOfflineMessage(global::JSON.Deserialize("{\"name\":\"CollectionCountFound\",\"value\":{\"collectionCountList\":["
                + "{\"archetypeID\":\"" + pack.ArchetypeID + "\",\"tradable\":2,\"nontradable\":1},"
                + "{\"archetypeID\":\"" + later.ArchetypeID + "\",\"tradable\":0,\"nontradable\":1},"
                + "{\"archetypeID\":\"" + other.ArchetypeID + "\",\"tradable\":0,\"nontradable\":4}]}}"), true);

            var owned = new cardinal.src.packOpening.OwnedPacks(archetypes, collection);
            // TotalCount is 3 for pack plus 1 for later, giving 4. other's 4 copies are left out
            // because it has no OpenableData.
            Assert.Equal(4u, owned.TotalCount);
            // Both sides are sorted by ID string, so only membership is compared and not the order
            // of the stacks.
            Assert.Equal(new[] { pack, later }.OrderBy(a => a.ArchetypeID.ToString()), owned.Stacks.Select(s => s.Archetype).OrderBy(a => a.ArchetypeID.ToString()));
            var now = solnerex.core.wargServer.WargTime.FromMilliseconds(3000);
            // At 3000 ms, pack (1000) can be opened and later (5000) cannot.
            Assert.True(pack.GetOne<OpenableData>().IsOpenable(now));
            Assert.False(later.GetOne<OpenableData>().IsOpenable(now));
        }
    }
    /// <summary>
    /// Glossary ordering, driven through reflection, and the card levelling offer and choice
    /// models.
    /// </summary>
    [Collection("Engine")]
    public class GlossaryAndProgressionTests
    {
        /// <summary>
        /// Creates a glossary type by name with CreateInstance(t, true), which also accepts a
        /// non-public parameterless constructor, then sets each named public field by reflection.
        /// </summary>
        static object make(string type, params (string, object)[] fields)
        {
            var t = typeof(cardinal.src.glossary.GlossaryTermData).Assembly.GetType("cardinal.src.glossary." + type);
            var o = System.Activator.CreateInstance(t, true);
            // GetField(name) finds public fields only; a misspelt name returns null, and SetValue
            // then throws.
            foreach (var (name, value) in fields)
                t.GetField(name).SetValue(o, value);
            return o;
        }

        // The glossary tab: plain terms keep the file's order and come first, then the terms
        // flagged to be ordered by title, sorted by their shown (localized) title.
        [Fact]
        public void GlossaryTabListsPlainTermsThenTermsSortedByTitle()
        {
            // The shared table maps the two keys to Ward and Breakthrough. Zeal and Armor are not
            // keys.
            solnerex.core.localization.LocalizationTable.Shared.SetPairs(new Dictionary<string, string> { { "decks.glossary.a", "Ward" }, { "decks.glossary.b", "Breakthrough" } });
            var termType = typeof(cardinal.src.glossary.GlossaryTermData).Assembly.GetType("cardinal.src.glossary.GlossaryTerm");
            // An array of the term type is built by reflection so it can be assigned to the tab's
            // terms field.
            var terms = System.Array.CreateInstance(termType, 4);
            terms.SetValue(make("GlossaryTerm", ("title", "Zeal"), ("orderByTitle", false)), 0);
            terms.SetValue(make("GlossaryTerm", ("title", "decks.glossary.a"), ("orderByTitle", true)), 1);
            terms.SetValue(make("GlossaryTerm", ("title", "Armor"), ("orderByTitle", false)), 2);
            terms.SetValue(make("GlossaryTerm", ("title", "decks.glossary.b"), ("orderByTitle", true)), 3);
            var tab = make("GlossaryTab", ("tabIdentifier", "keywords"), ("terms", terms));
            var comparer = make("CompareGlossaryTermDataByTitle");
            // GlossaryTabData is built from the tab and the title comparer, and it orders the
            // terms as it is constructed.
            var data = System.Activator.CreateInstance(termType.Assembly.GetType("cardinal.src.glossary.GlossaryTabData"), tab, comparer);

            var ordered = (System.Collections.ObjectModel.ReadOnlyCollection<cardinal.src.glossary.GlossaryTermData>)data.GetType().GetField("terms").GetValue(data);
            // Zeal and Armor keep their file order. Key a is Ward and key b is Breakthrough, so
            // sorting by shown title reverses their file order. Sorting by key would put Ward
            // first.
            Assert.Equal(new[] { "Zeal", "Armor", "Breakthrough", "Ward" }, ordered.Select(term => (string)term.title));
        }

        // Levelling a card: the offer's archetype IDs become the cards the dialog shows, and the
        // choice can be committed only once both the card and its upgrade are picked.
        [Fact]
        public void CardProgressionOfferShowsTheCardsAndCommitsAChoice()
        {
            PlayerLoop.Reset();
            var source = new DeckEditorTests.Source();
            var archetypes = new GameObject("session").AddComponent<Archetypes>();
            archetypes.SetSource(source);
            // Cards here carry no attributes; the offer only needs their IDs to resolve through
            // archetypes.
            ArchetypeComponent card()
            {
                var archetype = new ArchetypeComponent(new ArchetypeID(System.Guid.NewGuid()), new MutableAttributes());
                source.all.Add(archetype.ArchetypeID, archetype);
                return archetype;
            }
            var from = card();
            var up1 = card();
            var up2 = card();
            // up1 is mapped to null, an entry with no options.
            var serial = new cardinal.src.cardProgression.SerializableCardProgressionOffer
            {
                UpgradeOptions = new Dictionary<ArchetypeID, ArchetypeID[]> { { from.ArchetypeID, new[] { up1.ArchetypeID, up2.ArchetypeID } }, { up1.ArchetypeID, null } }
            };

            var select = new CardProgressionSelectData(serial);
            // Only from is offered, because up1's null options leave it out. Each ID has been
            // resolved to its archetype.
            Assert.Equal(new[] { from }, select.Offer.Keys);
            Assert.Equal(new[] { up1, up2 }, select.Offer[from]);

            var choice = new CardProgressionReturnData();
            choice.UpgradeFrom = from;
            // Commit throws while UpgradeTo is unset, and Committed stays false.
            Assert.Throws<System.InvalidOperationException>(() => choice.Commit());
            Assert.False(choice.Committed);
            // Chooses up2, the second option for from.
            choice.UpgradeTo = select.Offer[from][1];
            choice.Commit();
            Assert.True(choice.Committed);
        }
    }

    [Collection("Engine")]
    public class DeckSaveTests
    {
        /// <summary>
        /// Owned card counts held in memory. Tests fill counts, and CardCounts wraps them in a new
        /// read-only dictionary on each read.
        /// </summary>
        internal sealed class Owned : VersionedModel, solnerex.core.collection.ICollectionSource
        {
            public readonly Dictionary<ArchetypeID, solnerex.core.collection.CardCount> counts = new Dictionary<ArchetypeID, solnerex.core.collection.CardCount>();
            public bool Initialized { get { return true; } }
            public ReadOnlyDictionary<ArchetypeID, solnerex.core.collection.CardCount> CardCounts { get { return new ReadOnlyDictionary<ArchetypeID, solnerex.core.collection.CardCount>(counts); } }
            public void Request() { }
        }

        // The deck's counts by card type: each stack adds its count to its type, untyped cards
        // add to none, Prophecy cards add to the reactions, and a count change shows at once.
        [Fact]
        public void DeckCountsAddUpEachCardTypeAndTheProphecies()
        {
            PlayerLoop.Reset();
            var source = new DeckEditorTests.Source();
            var archetypes = new GameObject("session").AddComponent<Archetypes>();
            archetypes.SetSource(source);
            // Builds a card with a type and keywords, linking the type and keyword data to it, and
            // registers it in source.
            System.Func<CardTypes?, Keywords[], ArchetypeComponent> typed = (type, keywords) =>
            {
                var attributes = new MutableAttributes();
                attributes.GetAttribute(HydraAttributes.HydraCardType).Value = type;
                attributes.GetAttribute(HydraAttributes.HydraKeywordList).Value = keywords;
                var archetype = new ArchetypeComponent(new ArchetypeID(System.Guid.NewGuid()), attributes);
                new DataComposition(new DataComponent[] { archetype, new HydraCardTypeData(attributes), new HydraKeywordData(attributes) });
                source.all.Add(archetype.ArchetypeID, archetype);
                return archetype;
            };
            var wolf = typed(CardTypes.Creature, new Keywords[0]);
            var bolt = typed(CardTypes.Spell, new[] { Keywords.Prophecy });
            var guard = typed(CardTypes.Creature, new[] { Keywords.Prophecy });
            // rune has Prophecy but no card type.
            var rune = typed(null, new[] { Keywords.Prophecy });
            var deck = new MutableArchetypeStacks(archetypes, ArchetypeSourceData.Sources.Deck, false);
            deck.SetCount(wolf.ArchetypeID, 3);
            deck.SetCount(bolt.ArchetypeID, 2);
            deck.SetCount(guard.ArchetypeID, 1);
            deck.SetCount(rune.ArchetypeID, 1);

            var counts = new cardinal.src.cardsScreen.data.DeckCountsByType(deck);
            // Creatures are wolf 3 plus guard 1, giving 4, and Spell is bolt 2. rune has no type,
            // so only two types are keyed.
            Assert.Equal(4, counts.Counts[CardTypes.Creature]);
            Assert.Equal(2, counts.Counts[CardTypes.Spell]);
            Assert.Equal(2, counts.Counts.Count);
            // The Prophecy cards are bolt 2, guard 1 and rune 1, giving 4; rune counts here even
            // without a type.
            Assert.Equal(4, counts.TotalReactionCards);

            var version = counts.Version;
            // Setting bolt to 0 removes the Spell key entirely and lowers the Prophecy total by 2,
            // to 2, without building the counts again.
            deck.SetCount(bolt.ArchetypeID, 0);
            Assert.NotEqual(version, counts.Version);
            Assert.False(counts.Counts.ContainsKey(CardTypes.Spell));
            Assert.Equal(2, counts.TotalReactionCards);
        }

        // Editing a deck from the cards scene: cards move in while the collection has copies
        // left, and the save sends the deck and takes the server's stored copy and its ID.
        [Fact]
        public void AnEditedDeckIsSavedToTheServer()
        {
            PlayerLoop.Reset();
            var session = new GameObject("session");
            var source = new DeckEditorTests.Source();
            session.AddComponent<Archetypes>().SetSource(source);
            var attributes = new MutableAttributes();
            attributes.GetAttribute(HydraAttributes.HydraCardType).Value = CardTypes.Creature;
            attributes.GetAttribute(HydraAttributes.HydraColorList).Value = new[] { Colors.Agility };
            var wolf = new ArchetypeComponent(new ArchetypeID(System.Guid.NewGuid()), attributes);
            new DataComposition(new DataComponent[] { wolf, new HydraCardTypeData(attributes), new ArchetypeTags(attributes), new AttributeColorData(((ReadOnlyAttributes)attributes).GetAttribute(HydraAttributes.HydraColorList)) });
            source.all.Add(wolf.ArchetypeID, wolf);
            var owned = new Owned();
            // 50 tradable copies are the limit on how many wolves can move into the deck.
            owned.counts[wolf.ArchetypeID] = new solnerex.core.collection.CardCount { Tradable = 50 };
            session.AddComponent<solnerex.core.collection.Collection>().SetSource(owned);
            session.AddComponent<solnerex.core.deck.Decks>().SetSource(new DeckChoiceTests.DeckList());
            session.AddComponent<HydraSessionOptions>();
            var server = session.AddComponent<solnerex.core.session.SessionProvider>();
            // These components give EditDeckFromCardsScene the services it looks up in the scene.
            session.AddComponent<CardinalNewArchetypes>();

            var editor = new EditDeckFromCardsScene();
            editor.Load(null);
            // Every one of the 50 moves succeeds, because each takes one owned copy.
            for (var i = 0; i < 50; i++)
                Assert.True(editor.MoveToDeck(wolf.ArchetypeID));
            // The 51st move fails, since all 50 owned copies are already in the deck.
            Assert.False(editor.MoveToDeck(wolf.ArchetypeID));
            var saveData = editor.Composition.GetOne<hydra.deckeditor.data.DeckSave>();
            Assert.True(saveData.UnsavedChanges);
            // All 50 copies end up in the general pile of the serialized deck.
            Assert.Equal(50, editor.AsSerializableDeck().Piles[hydra.deckbuilder.DeckConstants.GENERAL_PILE].Length);

            // The save command gets null as its first argument and the editor's DeckSave as its
            // second.
            var save = new cardinal.src.cardsScreen.commands.CollectionDeckSaveCommand(null, saveData);
            session.AddComponent<solnerex.core.commands.CommandExecutor>().Execute(save);
            PlayerLoop.Frame();
            // One frame in, the command is still waiting for the server's reply.
            Assert.False(save.Completed);
            var stored = new solnerex.core.deck.DeckID(System.Guid.NewGuid());
            // The DeckSaved reply carries a new ID, which the command takes as SavedDeckID.
            server.DispatchOfflineMessage(new solnerex.core.deck.commands.DeckSaved { Deck = new solnerex.core.deck.SerializableDeck { DeckID = stored, Name = "Wolves" } }, false);
            PlayerLoop.RunUntil(() => save.Completed, 10);

            Assert.True(save.Success);
            Assert.Equal(stored, save.SavedDeckID);
            // The changed flag is cleared once the save succeeds.
            Assert.False(saveData.UnsavedChanges);
        }
    }
    // The deck edit scene as the cards scene opens it for a new deck, with the services it finds.
    [Collection("Engine")]
    public class DeckEditSceneTests
    {
        /// <summary>
        /// The cards that open creates, in creation order, for the tests to move between collection
        /// and deck.
        /// </summary>
        private readonly List<ArchetypeComponent> cards = new List<ArchetypeComponent>();
        private DeckEditScene scene;
        private solnerex.core.commands.CommandExecutor executor;

        /// <summary>
        /// Builds a session with the services the scene finds, including kinds Creature cards with
        /// 5 owned copies each, then adds an inactive DeckEdit root. Activating the root starts the
        /// scene, and the method waits up to 10 frames for its model.
        /// </summary>
        private void open(int kinds)
        {
            PlayerLoop.Reset();
            var session = new GameObject("session");
            executor = session.AddComponent<solnerex.core.commands.CommandExecutor>();
            session.AddComponent<solnerex.core.session.SessionProvider>();
            var settings = new MutableAttributes(zen.attributes.ZenAttributes.Definitions);
            // The deck editor tutorials already seen (new deck 127, modify deck 128).
            settings.SetAttribute(zen.attributes.ZenAttributes.AccountSettings.Factory(new Dictionary<int, int> { { 127, 0 }, { 128, 0 } }));
            var accounts = session.AddComponent<solnerex.core.account.AccountProvider>();
            accounts.SetFactory(new hydra.data.account.HydraAccountProvider());
            accounts.Initialize(new solnerex.core.account.SerializableAccount { AccountID = new solnerex.core.account.AccountID(System.Guid.NewGuid()), Attributes = settings });
            session.AddComponent<solnerex.core.settings.serverSettings.storage.WargServerSettingStorage>();
            session.AddComponent<SceneChangeEndorser>();
            session.AddComponent<cardinal.SceneChangeModel>();
            session.AddComponent<solnerex.core.matchmaking.MatchmakingProvider>();
            session.AddComponent(typeof(DeckEditScene).Assembly.GetType("cardinal.src.social.ui.SocialStatusMonitor"));
            session.AddComponent<cardinal.src.social.provider.components.UpdateSocialStatus>();
            session.AddComponent<TextSearchProvider>();
            session.AddComponent<AudioController>();
            session.AddComponent<HydraSessionOptions>();
            session.AddComponent<CardinalNewArchetypes>();
            var source = new DeckEditorTests.Source();
            session.AddComponent<Archetypes>().SetSource(source);
            var owned = new DeckSaveTests.Owned();
            for (var i = 0; i < kinds; i++)
            {
                var attributes = new MutableAttributes();
                attributes.GetAttribute(HydraAttributes.HydraCardType).Value = CardTypes.Creature;
                // Costs cycle from 1 to 8: with 20 kinds, i = 8 and i = 16 get cost 1 again.
                attributes.GetAttribute(HydraAttributes.HydraCost).Value = 1 + i % 8;
                attributes.GetAttribute(HydraAttributes.HydraColorList).Value = new[] { Colors.Agility };
                var card = HydraArchetypes.Create(new ArchetypeID(System.Guid.NewGuid()), attributes);
                source.all.Add(card.ArchetypeID, card);
                owned.counts[card.ArchetypeID] = new solnerex.core.collection.CardCount { Tradable = 5 };
                cards.Add(card);
            }
            session.AddComponent<solnerex.core.collection.Collection>().SetSource(owned);
            session.AddComponent<solnerex.core.deck.Decks>().SetSource(new DeckChoiceTests.DeckList());
            session.AddComponent<EditDeckProvider>().ConfigureForDeck(null);
            var feedback = new GameObject("feedback");
            feedback.AddComponent<CanvasGroup>();
            // The private label field of FailFeedbackUGUI is given a Text; the CanvasGroup alpha
            // on the same object later shows whether feedback was shown.
            typeof(FailFeedbackUGUI).GetField("label", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .SetValue(feedback.AddComponent<FailFeedbackUGUI>(), feedback.AddComponent<UnityEngine.UI.Text>());
            PlayerLoop.Frame();

            var root = new GameObject("DeckEdit");
            // The root is inactive while its components and private fields are set, so the scene
            // wakes with everything in place.
            root.SetActive(false);
            root.AddComponent<SubscriptionProvider>();
            root.AddComponent<hydra.deckeditor.tutorials.NewDeckTutorial>();
            root.AddComponent<hydra.deckeditor.tutorials.ModifyDeckTutorial>();
            scene = root.AddComponent<DeckEditScene>();
            var effects = new GameObject("effects");
            effects.SetActive(false);
            // The scene's private effects field gets a DeckEditorEffects on an inactive object.
            typeof(DeckEditScene).GetField("effects", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .SetValue(scene, effects.AddComponent<cardinal.src.card.DeckEditorEffects>());
            root.SetActive(true);
            Assert.True(PlayerLoop.RunUntil(() => scene.Model != null, 10));
            this.feedback = feedback.GetComponent<CanvasGroup>();
        }

        private CanvasGroup feedback;

        /// <summary>
        /// Executes the command and waits up to 100 frames, failing the test if it has not
        /// completed by then.
        /// </summary>
        private void run(solnerex.core.commands.Command command)
        {
            executor.Execute(command);
            Assert.True(PlayerLoop.RunUntil(() => command.Completed, 100));
        }

        // Editing a deck: a card moves into the deck up to its copy limit, a further copy is
        // refused with the rule's feedback, a card moves back out, and finishing fills the deck
        // from the collection to the rules' minimum.
        [Fact]
        public void CardsMoveBetweenCollectionAndDeckUnderTheDeckRulesAndTheDeckIsFinished()
        {
            open(20);
            // The deck starts new, and Tutorial is null because both tutorials are marked as seen
            // in open.
            Assert.True(scene.IsNewDeck);
            Assert.Null(scene.Tutorial);
            var model = (EditDeckFromCollection)scene.Model;
            // Each move is a command on the scene, so it goes through the deck rules rather than
            // straight to the model.
            for (var i = 0; i < 3; i++)
                run(new cardinal.src.deckEditor.composition.commands.MoveToDeck(scene, cards[0]));
            Assert.Equal(3, model.TotalDeckCount);
            // Once cards are in the deck, IsNewDeck turns false.
            Assert.False(scene.IsNewDeck);

            // A fourth copy is refused: the deck limit here is 3 although 5 copies are owned.
            run(new cardinal.src.deckEditor.composition.commands.MoveToDeck(scene, cards[0]));
            Assert.Equal(3, model.TotalDeckCount);
            // Alpha 1 shows that the failure feedback was made visible.
            Assert.Equal(1f, feedback.alpha);

            run(new hydra.deckeditor.commands.MoveFromDeck(scene, cards[0]));
            Assert.Equal(2, model.TotalDeckCount);
            // Two cards are below the minimum deck size.
            Assert.False(scene.Validator.DeckMeetsMinimumCount());

            // FinishDeck fills up to MinDeckCount from the 20 kinds in the collection.
            run(new hydra.deckeditor.commands.FinishDeck(scene));
            Assert.Equal(hydra.deckbuilder.DeckConstants.Default.MinDeckCount, model.TotalDeckCount);
            Assert.True(scene.Validator.DeckMeetsMinimumCount());
        }
    }
}

namespace Game.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using cardinal.src.deckEditor.composition.commands;
    using hydra.attributes;
    using solnerex.core.archetypes;
    using solnerex.core.attributes;
    using solnerex.core.commands;
    using solnerex.core.data;
    using solnerex.core.deck;
    using solnerex.core.session;
    using solnerex.core.wargServer.connectors;
    using UnityEngine;
    using Xunit;

    /// <summary>The deck info dialog's copy against the server stand-in over loopback.</summary>
    [Collection("Engine")]
    public class DeckServerTests : IDisposable
    {
        /// <summary>
        /// The server process started for this test instance and killed in Dispose.
        /// </summary>
        private readonly Process server;
        private readonly int port;

        /// <summary>
        /// xunit builds a new instance for each test, so each test gets its own server and port.
        /// </summary>
        public DeckServerTests()
        {
            PlayerLoop.Reset();
            ReflectionTypeInitializer.Initialize();
            server = ServerLinkTests.launchServer(out port);
        }

        /// <summary>
        /// Kills the whole process tree if it is still running, then waits for the exit and
        /// releases the handle.
        /// </summary>
        public void Dispose()
        {
            PlayerLoop.Reset();
            if (!server.HasExited) server.Kill(true);
            server.WaitForExit();
            server.Dispose();
        }

        // The decks as the server sends them, each named by its deck name.
        private sealed class DeckList : VersionedModel, IDeckSource
        {
            /// <summary>
            /// Decks stored by ID, replaced when an ID repeats.
            /// </summary>
            private readonly Dictionary<DeckID, DeckComponent> decks = new Dictionary<DeckID, DeckComponent>();
            public ReadOnlyDictionary<DeckID, DeckComponent> All { get { return new ReadOnlyDictionary<DeckID, DeckComponent>(decks); } }
            public bool Initialized { get { return true; } }
            public void Request() { }

            public DeckComponent Create(SerializableDeck deck)
            {
                var component = new DeckComponent(deck.DeckID, deck.Name, Pile.GetPiles(deck), deck.DeckLocked, deck.Attributes);
                // The name data reads HydraAttributes.DeckName from a new, empty attribute set,
                // not from the deck's own attributes.
                new solnerex.core.data.composition.DataComposition(new solnerex.core.data.composition.DataComponent[] { component, new DeckNameData(((ReadOnlyAttributes)new MutableAttributes()).GetAttribute(HydraAttributes.DeckName)) });
                decks[component.DeckID] = component;
                markDirty();
                return component;
            }
        }

        // Copying a deck stores it as a new deck with the same cards under the next free name, and
        // the deck lists sort it in by name.
        [Fact]
        public void ACopiedDeckIsStoredAsANewDeckUnderTheNextFreeName()
        {
            var session = new GameObject("session").AddComponent<SessionProvider>();
            // The connector points at the loopback port the server reported, and Connect opens the
            // link the session uses.
            session.Initialize(new ThrottledGatewayConnector("127.0.0.1", port, false, "test", new Dictionary<string, string>(), null, null, null).Connect());
            var decks = session.gameObject.AddComponent<Decks>();
            decks.SetSource(new DeckList());
            var card = new ArchetypeID(Guid.NewGuid());
            // Both decks hold the same card twice in the general pile, so the copy's cards can be
            // compared exactly.
            foreach (var name in new[] { "Red", "Blue" })
                decks.Create(new SerializableDeck { DeckID = new DeckID(Guid.NewGuid()), Name = name, Piles = new Dictionary<string, ArchetypeID[]> { { "general", new[] { card, card } } } });
            var red = decks.All.Values.Single(d => d.Name == "Red");

            var copy = new CopyDeckCommand(red.DeckID);
            new GameObject("executor").AddComponent<CommandExecutor>().Execute(copy);
            Assert.True(ServerLinkTests.waitFor(() => copy.Completed));
            // Red is taken, so the copy becomes Red(2) and gets its own new ID.
            Assert.Equal("Red(2)", copy.Copy.Name);
            Assert.NotEqual(red.DeckID, copy.Copy.DeckID);
            Assert.Equal(new[] { card, card }, copy.Copy.Piles["general"].ToArray());
            // DeckSort orders by name, giving Blue, then Red, then Red(2).
            Assert.Equal(new[] { "Blue", "Red", "Red(2)" }, decks.All.Values.OrderBy(d => d, new cardinal.src.deck.DeckSort()).Select(d => d.Name));
        }

        // Deleting a deck saves it flagged deleted: the flag travels to the server and back, the
        // deck leaves the list, and the next retrieval lists only the deck kept, its attribute
        // read back.
        [Fact]
        public void ADeletedDeckIsGoneFromTheListAndFromTheServersDecks()
        {
            // The attribute definitions are set up so that ValidatedFor can be written and read
            // back.
            AttributeDefinitions.Initialize(zen.attributes.ZenAttributes.Definitions);
            var session = new GameObject("session").AddComponent<SessionProvider>();
            session.gameObject.AddComponent<HydraSessionOptions>();
            session.Initialize(new ThrottledGatewayConnector("127.0.0.1", port, false, "test", new Dictionary<string, string>(), null, null, null).Connect());
            var decks = session.gameObject.AddComponent<Decks>();
            // The deck source reads from the server through the session; decks are requested and
            // the test waits until they arrive.
            decks.SetSource(new WargDecksSource(session, new HydraDecks()));
            ((solnerex.core.data.@async.IAsyncData)decks).Request();
            Assert.True(ServerLinkTests.waitFor(() => decks.Initialized));
            var executor = new GameObject("executor").AddComponent<CommandExecutor>();
            foreach (var name in new[] { "Red", "Blue" })
            {
                var deck = new SerializableDeck { Name = name, Piles = new Dictionary<string, ArchetypeID[]> { { "general", new[] { new ArchetypeID(Guid.NewGuid()) } } } };
                // ValidatedFor is set to Standard so the test can check that the attribute returns
                // from the server.
                deck.Attributes.GetAttribute(HydraAttributes.ValidatedFor).Value = new[] { "Standard" };
                var save = new solnerex.core.deck.commands.SaveDeckToServer(deck);
                executor.Execute(save);
                Assert.True(ServerLinkTests.waitFor(() => save.Completed));
                // The server's saved copy, with the ID it assigned, is added to the local list.
                decks.Create(save.SavedDeck);
            }

            // Red is deleted, and the command has to succeed on the server.
            var delete = new DeleteDeckCommand(decks.All.Values.Single(d => d.Name == "Red"));
            executor.Execute(delete);
            Assert.True(ServerLinkTests.waitFor(() => delete.Completed));
            Assert.True(delete.Success);
            Assert.Equal(new[] { "Blue" }, decks.All.Values.Select(d => d.Name));

            // A second source fetches the list again from the server, so the check sees the
            // server's decks rather than the local list.
            var retrieved = new WargDecksSource(session, new HydraDecks());
            retrieved.Request();
            Assert.True(ServerLinkTests.waitFor(() => retrieved.Initialized));
            var blue = retrieved.All.Values.Single();
            Assert.Equal("Blue", blue.Name);
            // The kept deck's ValidatedFor value comes back as Standard.
            Assert.Equal(new[] { "Standard" }, ((ReadOnlyAttributes)blue).GetAttribute(HydraAttributes.ValidatedFor).Value);
        }
    }
}
