/*
 * Tests for the card game client, run against the engine's frame loop and scene components: the
 * attribute table, the account provider, deck-building rules, match messages and named sequences,
 * the rewards from a finished game, and jobs against a local server process. Most tests first
 * reset the shared PlayerLoop (and often the Finder cache), then add the scene components a
 * command looks up. Only then do they build a command, call Execute and pump frames until
 * Completed or a frame limit. A match's entity tree is always loaded through
 * HydraMatchData.Configure before any match command runs.
 */
using System;
using System.Collections.Generic;
using hydra.attributes;
using hydra.data.account;
using solnerex.core.account;
using solnerex.core.attributes;
using solnerex.core.localization;
using solnerex.core.settings.serverSettings;
using zen.attributes;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// xUnit runs the classes in one named collection one after another, so a test that calls
    /// PlayerLoop.Reset or Finder.ClearCache does not do so while another test in this collection
    /// is pumping frames.
    /// </summary>
    [Collection("Engine")]
    public class HydraTests
    {
        [Fact]
        public void HydraAttributeTableTypesServerKeysFromCoreAndHydraFields()
        {
            // The card game's table: core fields and its own, by number, as the server sends them.
            var attributes = new MutableAttributes(HydraAttributes.Definitions);
            // Reads go through the read-only view to check what a consumer of the table sees, not
            // only what the mutable side stores.
            ReadOnlyAttributes read = attributes;

            // Factory wraps 250 in an attribute of the gold field's type, and SetAttribute stores
            // it under that field's key, so the read below returns 250.
            attributes.SetAttribute(HydraAttributes.GoldCurrency.Factory(250));
            Assert.Equal(250, read.GetAttribute(HydraAttributes.GoldCurrency).Value);
            // Looked up by bare key rather than by typed field: the table itself must hand back an
            // attribute of the right type for the card game's own field.
            Assert.IsAssignableFrom<IAttribute<CardSFX>>(read.GetAttribute(HydraAttributes.HydraSFX.Key));
            // The same holds for a field the table takes from the core definitions.
            Assert.IsAssignableFrom<IAttribute<LocalizableText>>(read.GetAttribute(CoreAttributes.Name.Key));
            // The card game's Name field must be the very core field object, not a copy with the
            // same key, so code reading either one reads the same entry.
            Assert.Same(CoreAttributes.Name, HydraAttributes.Name);
            // A key with no definition in the table gives null rather than throwing.
            Assert.Null(read.GetAttribute(1));
        }
    
        [Fact]
        public void TheAccountProviderBuildsTheAccountWithItsServerSettings()
        {
            // The account provider as GameInit wires it: the account from the login's answer, then
            // the server's pushed update of its settings.
            UnityEngine.PlayerLoop.Reset();
            var attributes = new MutableAttributes(ZenAttributes.Definitions);
            // The login's answer carries setting 4 with value 1; the update below changes it to 2.
            attributes.SetAttribute(ZenAttributes.AccountSettings.Factory(new Dictionary<int, int> { { 4, 1 } }));
            var id = new AccountID(Guid.NewGuid());
            // The account provider sits on the session's GameObject, and the account source
            // listens to that session, which is how the update dispatched below reaches the
            // account.
            var session = new UnityEngine.GameObject("session").AddComponent<solnerex.core.session.SessionProvider>();
            var accounts = session.gameObject.AddComponent<AccountProvider>();
            accounts.SetSource(new WargAccountSource(accounts, session));
            // The factory decides which data components the built account carries; the
            // ServerSettingsData read below comes from it.
            accounts.SetFactory(new HydraAccountProvider());
            // Initialize builds the account from the login data. It must run before the update is
            // dispatched, because the update names this account by its AccountID.
            accounts.Initialize(new SerializableAccount { Username = "ann", AccountID = id, Attributes = attributes });

            var update = new MutableAttributes(ZenAttributes.Definitions);
            update.SetAttribute(ZenAttributes.AccountSettings.Factory(new Dictionary<int, int> { { 4, 2 } }));
            // Only the settings field is in the update. After it the account must read 2 for key
            // 4, not the 1 it started with.
            session.DispatchOfflineMessage(new solnerex.core.account.messages.incoming.AccountPropertiesUpdated { AccountID = id, Attributes = update }, true);

            Assert.Equal("ann", accounts.Account.Username);
            var settings = accounts.Account.GetOne<ServerSettingsData>();
            int value;
            // Key 4 was set in both maps, and the later value wins: 1 then 2 gives 2.
            Assert.True(settings.TryGetValue(4, out value));
            Assert.Equal(2, value);
            // A key neither map named is absent: TryGetValue returns false rather than a default
            // value.
            Assert.False(settings.TryGetValue(5, out value));
        }
    }
}

namespace Game.Tests
{
    using System.Linq;
    using cardinal.data;
    using cardinal.src.cardsScreen.data;
    using cardinal.src.deckEditor;
    using hydra.deckbuilder;
    using hydra.deckeditor;
    using hydra.deckeditor.data;
    using hydra.enums;
    using solnerex.core.archetypes;
    using solnerex.core.data.composition;
    using solnerex.core.deck;
    using UnityEngine;

    [Collection("Engine")]
    public class HydraDeckRulesTests
    {
        /// <summary>
        /// In-memory archetype source: the tests add cards to `all`, and the Archetypes component
        /// reads them through All. It reports itself initialized at a fixed version, so no request
        /// ever needs answering.
        /// </summary>
        class Source : IArchetypeSource
        {
            public readonly Dictionary<ArchetypeID, ArchetypeComponent> all = new Dictionary<ArchetypeID, ArchetypeComponent>();
            /// <summary>
            /// A new wrapper is built from `all` on each read, so cards the card helper adds after
            /// the source is set are still seen.
            /// </summary>
            public ReadOnlyDictionary<ArchetypeID, ArchetypeComponent> All { get { return new ReadOnlyDictionary<ArchetypeID, ArchetypeComponent>(all); } }
            public bool Initialized { get { return true; } }
            public ulong Version { get { return 1; } }
            public void Request() { }
        }

        // The deck being edited, as the editor hands it to the validator.
        class Deck : ISavableDeckEditor
        {
            /// <summary>
            /// The deck's card counts per archetype; the tests change them directly with AddToCount
            /// and SetCount instead of through the editor's move methods.
            /// </summary>
            public readonly MutableArchetypeStacks Stacks;
            public Deck(Archetypes archetypes)
            {
                Stacks = new MutableArchetypeStacks(archetypes, ArchetypeSourceData.Sources.Collection, false);
                // The composition gives the validator the deck's colour data, which is computed
                // from these same stacks, so colour checks follow every count change.
                Composition = new DataComposition(new DataComponent[] { new DeckEditorColorsData(Stacks) });
                // Reprint counts are kept over the same stacks; through them a card and its
                // reprints share one copy limit.
                DeckReprintCounts = new ReprintCounts(archetypes, Stacks);
            }
            public DataComposition Composition { get; private set; }
            public ReprintCounts DeckReprintCounts { get; private set; }
            /// <summary>
            /// The sum of all counts. After the add loop it is 5; after neutral is set to 65 it is
            /// 2 + 1 + 1 + 1 + 65 = 70.
            /// </summary>
            public int TotalDeckCount { get { return Stacks.Counts.Values.Sum(); } }
            public DeckID DeckID { get { return null; } }
            public bool CanSave { get { return true; } }
            /// <summary>
            /// These members throw, so the validator test passes only while the validator never
            /// calls them.
            /// </summary>
            public SerializableDeck AsSerializableDeck() { throw new NotSupportedException(); }
            public bool IsCardAvailable(ArchetypeID card) { throw new NotSupportedException(); }
            public bool MoveToDeck(ArchetypeID card) { throw new NotSupportedException(); }
            public bool MoveFromDeck(ArchetypeID card) { throw new NotSupportedException(); }
            public bool CardIsDraggable(ArchetypeStack stack) { throw new NotSupportedException(); }
            public void SignalCollectionPaged() { }
            public void SignalSoulTrap() { }
        }

        /// <summary>
        /// Builds a creature archetype with the given colours, optional supertypes, parent and one
        /// other version, joins it with its type, tag and colour data, and registers it in the
        /// source under its ID.
        /// </summary>
        static ArchetypeComponent card(Source source, Colors[] colors, Supertypes[] supertypes = null, ArchetypeID id = null, ArchetypeID parent = null, ArchetypeID reprint = null)
        {
            var attributes = new MutableAttributes();
            ReadOnlyAttributes read = attributes;
            attributes.GetAttribute(HydraAttributes.HydraColorList).Value = colors;
            attributes.GetAttribute(HydraAttributes.HydraCardType).Value = CardTypes.Creature;
            attributes.GetAttribute(HydraAttributes.HydraSupertypeList).Value = supertypes;
            attributes.GetAttribute(HydraAttributes.Parent).Value = parent;
            // OtherVersions holds a one-element array only when a reprint ID is given; otherwise
            // it is null.
            attributes.GetAttribute(HydraAttributes.OtherVersions).Value = reprint == null ? null : new[] { reprint };
            // Without an explicit ID each card gets a fresh Guid, so two calls never collide in
            // the source dictionary.
            var archetype = new ArchetypeComponent(id ?? new ArchetypeID(Guid.NewGuid()), attributes);
            // The composition is not stored; it is built so the archetype is joined with its type,
            // tags and colour data, read over the same attribute view.
            new DataComposition(new DataComponent[] { archetype, new HydraCardTypeData(read), new ArchetypeTags(read), new AttributeColorData(read.GetAttribute(HydraAttributes.HydraColorList)) });
            // Dictionary.Add throws on a duplicate key, so each ID may be used for only one card
            // per source.
            source.all.Add(archetype.ArchetypeID, archetype);
            return archetype;
        }

        // A deck built from the collection under the default rules: 3 copies of a card (its
        // reprints counted with it), 1 of a unique card, 2 colours (neutral free), 50 to 70 cards.
        [Fact]
        public void DeckRulesLimitCopiesColoursAndSize()
        {
            PlayerLoop.Reset();
            var source = new Source();
            var session = new GameObject("session");
            // The validator and deck read archetypes through this component, so the source is set
            // before any card is built.
            var archetypes = session.AddComponent<Archetypes>();
            archetypes.SetSource(source);
            var reprintID = new ArchetypeID(Guid.NewGuid());
            var red = card(source, new[] { Colors.Strength }, reprint: reprintID);
            // The reprint takes the ID the red card lists as its other version, and names the red
            // card as parent; this pair is what makes both count toward one limit.
            var redReprint = card(source, new[] { Colors.Strength }, id: reprintID, parent: red.ArchetypeID);
            var blue = card(source, new[] { Colors.Intelligence });
            var hero = card(source, new[] { Colors.Intelligence }, new[] { Supertypes.Unique });
            var green = card(source, new[] { Colors.Willpower });
            var neutral = card(source, new[] { Colors.Neutral });
            var deck = new Deck(archetypes);
            // The validator takes the default limits, the deck under edit, and the session's
            // options component.
            var validator = new DefaultDeckValidator(DeckConstants.Default, deck, session.AddComponent<HydraSessionOptions>());
            LocalizedString failure;

            // Each add is validated against the counts so far before it is counted, so the order
            // matters: red, red and its reprint reach the copy limit of 3 only on the third card.
            foreach (var archetype in new[] { red, red, redReprint, blue, hero })
            {
                Assert.True(validator.IsAddValid(archetype, out failure));
                deck.Stacks.AddToCount(archetype.ArchetypeID, 1);
            }
            // The red family now holds 2 + 1 = 3 copies, so a fourth red fails with the default
            // card limit.
            Assert.False(validator.IsAddValid(red, out failure));
            Assert.Equal("deckbuilder.ui.cardmax.default.body", failure.Key);
            // The reprint is at its limit too, because its count is shared with its parent.
            Assert.True(validator.CardMaxInDeck(redReprint));
            // The unique hero is already in once, so a second copy fails with the unique limit of
            // 1.
            Assert.False(validator.IsAddValid(hero, out failure));
            Assert.Equal("deckbuilder.ui.cardmax.unique.body", failure.Key);
            // Strength and Intelligence are already in; Willpower would be a third colour and
            // fails the colour limit.
            Assert.False(validator.IsAddValid(green, out failure));
            Assert.Equal("deckbuilder.ui.colormax.body", failure.Key);
            // Neutral does not count as a colour, so it is accepted though two colours are in use.
            Assert.True(validator.IsAddValid(neutral, out failure));

            // Five cards is below the minimum of 50.
            Assert.False(validator.DeckMeetsMinimumCount());
            // SetCount replaces the count rather than adding to it, so the total becomes 5 + 65 =
            // 70, the maximum.
            deck.Stacks.SetCount(neutral.ArchetypeID, 65);
            Assert.True(validator.DeckMeetsMinimumCount());
            // Blue is at 1 copy and its colour is already in, so the only failing rule is size: a
            // 71st card is over the limit of 70.
            Assert.False(validator.IsAddValid(blue, out failure));
            Assert.Equal("deckbuilder.ui.deckmax.default.body", failure.Key);
        }

        // An entity's name follows its name attribute when its stats stay the same.
        [Fact]
        public void AnEntitysNameFollowsARenameThatLeavesItsStats()
        {
            PlayerLoop.Reset();
            // The name lookup runs with an Archetypes component in the scene, here fed by an empty
            // source.
            new GameObject("session").AddComponent<Archetypes>().SetSource(new Source());
            var attributes = new MutableAttributes(HydraAttributes.Definitions);
            ReadOnlyAttributes read = attributes;
            attributes.GetAttribute(HydraAttributes.Name).Value = new LocalizableText("wolf");
            var name = new EntityNameLookup(read);
            // The lookup is composed with the entity's keyword data over the same attributes.
            new DataComposition(new DataComponent[] { name, new cardinal.src.data.HydraEntityKeywordData(read) });
            Assert.Equal("wolf", name.Name);

            // Snapshot of the version before the rename, to show that the change is seen without
            // any explicit refresh.
            ulong version = name.Version;
            attributes.GetAttribute(HydraAttributes.Name).Value = new LocalizableText("direwolf");
            // Writing the name attribute must raise the lookup's version, and the name it returns
            // must be the new one.
            Assert.True(name.Version > version);
            Assert.Equal("direwolf", name.Name);
        }

        /// <summary>
        /// Fixed collection of owned cards: each archetype maps to its tradable and nontradable
        /// copy counts, and the source is always initialized.
        /// </summary>
        class Owned : solnerex.core.collection.ICollectionSource
        {
            public readonly Dictionary<ArchetypeID, solnerex.core.collection.CardCount> counts = new Dictionary<ArchetypeID, solnerex.core.collection.CardCount>();
            public bool Initialized { get { return true; } }
            public ReadOnlyDictionary<ArchetypeID, solnerex.core.collection.CardCount> CardCounts { get { return new ReadOnlyDictionary<ArchetypeID, solnerex.core.collection.CardCount>(counts); } }
            public ulong Version { get { return 1; } }
            public void Request() { }
        }

        /// <summary>
        /// A deck source with no decks; Create throws, so the test fails if saving tries to create
        /// a deck through it.
        /// </summary>
        class NoDecks : IDeckSource
        {
            public ReadOnlyDictionary<DeckID, DeckComponent> All { get { return new ReadOnlyDictionary<DeckID, DeckComponent>(new Dictionary<DeckID, DeckComponent>()); } }
            public bool Initialized { get { return true; } }
            public ulong Version { get { return 1; } }
            public void Request() { }
            public DeckComponent Create(SerializableDeck deck) { throw new NotSupportedException(); }
        }

        // The collection editor moves a card into the deck only while the player owns more copies
        // than the deck holds, and saves the deck's general pile with the other piles kept.
        [Fact]
        public void ADeckFromTheCollectionTakesOnlyOwnedCopies()
        {
            PlayerLoop.Reset();
            var source = new Source();
            var session = new GameObject("session");
            var archetypes = session.AddComponent<Archetypes>();
            archetypes.SetSource(source);
            var red = card(source, new[] { Colors.Strength });
            var owned = new Owned();
            // The player owns 1 tradable and 1 nontradable red, 2 copies in all.
            owned.counts[red.ArchetypeID] = new solnerex.core.collection.CardCount { Tradable = 1, Nontradable = 1 };
            solnerex.core.Finder.ClearCache();
            // Added after the cache is cleared, so the editor finds this test's components and not
            // any left from an earlier one.
            session.AddComponent<CardinalNewArchetypes>();
            var collection = session.AddComponent<solnerex.core.collection.Collection>();
            collection.SetSource(owned);
            var avatar = new ArchetypeID(Guid.NewGuid());
            // The saved deck has only an avatar pile; the editor must keep it when it writes the
            // general pile back.
            var saved = new DeckComponent(new DeckID(Guid.NewGuid()), "mine", new Dictionary<string, Pile> { { DeckConstants.AVATAR_PILE, new Pile(DeckConstants.AVATAR_PILE, new[] { avatar }) } }, null, new MutableAttributes());
            var decks = session.AddComponent<Decks>();
            decks.SetSource(new NoDecks());
            // The editor is given the archetypes, the owned collection, the default limits and the
            // deck store; the two null arguments are not used by the calls this test makes.
            var editor = new EditDeckFromCollection(archetypes, collection, DeckConstants.Default, null, null, decks);
            // Load must come before any move, since the moves and the save work on the loaded
            // deck.
            editor.Load(saved);

            // Two owned copies allow two moves: the deck holds 1, then 2.
            Assert.True(editor.MoveToDeck(red.ArchetypeID));
            Assert.True(editor.MoveToDeck(red.ArchetypeID));
            // The deck holds 2 and the player owns 2, so a third move is refused.
            Assert.False(editor.MoveToDeck(red.ArchetypeID));
            // Taking one back leaves 1 red in the deck and marks the deck changed since it was
            // loaded.
            Assert.True(editor.MoveFromDeck(red.ArchetypeID));
            Assert.True(editor.Composition.GetOne<DeckSave>().UnsavedChanges);

            // The saved form keeps the loaded deck's ID and name, writes the single red to the
            // general pile, and carries the avatar pile through unchanged.
            SerializableDeck deck = editor.AsSerializableDeck();
            Assert.Equal(saved.DeckID, deck.DeckID);
            Assert.Equal("mine", deck.Name);
            Assert.Equal(new[] { red.ArchetypeID }, deck.Piles[DeckConstants.GENERAL_PILE]);
            Assert.Equal(new[] { avatar }, deck.Piles[DeckConstants.AVATAR_PILE]);
        }
    }
}

namespace Game.Tests
{
    using hydra.attributes;
    using hydra.match;
    using solnerex.core;
    using solnerex.core.account;
    using solnerex.core.attributes;
    using solnerex.core.commands;
    using solnerex.core.localization;
    using solnerex.core.match;
    using solnerex.core.match.commands;
    using solnerex.core.match.messages;
    using UnityEngine;

    [Collection("Engine")]
    public class HydraMatchTests
    {
        // Ids are Guids on the wire; each name gives its own.
        static System.Guid Id(string name)
        {
            // Guid(byte[]) needs exactly 16 bytes. The name's ASCII bytes fill the front and the
            // rest stay zero, so equal names give equal IDs, and a name longer than 16 characters
            // makes CopyTo throw.
            var bytes = new byte[16];
            System.Text.Encoding.ASCII.GetBytes(name).CopyTo(bytes, 0);
            return new System.Guid(bytes);
        }

        /// <summary>A fresh frame loop with the match scene's command executor and renderer manager.</summary>
        static GameObject matchManagers()
        {
            // Clears the frame loop and the Finder cache before the managers are added, so the
            // command executor and renderer manager found later are these ones.
            PlayerLoop.Reset();
            Finder.ClearCache();
            var managers = new GameObject("managers");
            managers.AddComponent<CommandExecutor>();
            managers.AddComponent<solnerex.core.rendererManagement.RendererManager>();
            return managers;
        }

        /// <summary>
        /// Builds a serialized entity with the card game's attribute table, an optional Name
        /// attribute, an optional owner and nested children, so the tests can write whole entity
        /// trees as one expression.
        /// </summary>
        static SerializedEntity entity(string id, string owner, string className, string name, params SerializedEntity[] children)
        {
            var attributes = new MutableAttributes(HydraAttributes.Definitions);
            // With no name the Name attribute is left unset rather than set to empty text.
            if (name != null)
                attributes.SetAttribute(HydraAttributes.Name.Factory(new LocalizableText(name)));
            // A null owner gives a null OwningPlayerID, as for the play mat, which belongs to no
            // player.
            return new SerializedEntity { EntityID = new EntityID(Id(id)), OwningPlayerID = owner == null ? null : new AccountID(Id(owner)), EntityName = className, Attributes = attributes, Children = children };
        }

        [Fact]
        public void AMatchMessageUpdatesTheMatchDataModel()
        {
            PlayerLoop.Reset();
            Finder.ClearCache();
            var managers = new GameObject("managers");
            managers.AddComponent<CommandExecutor>();
            // The match data component is found by HydraMatchData.Find below, so it must be in the
            // scene before the command runs.
            var match = new GameObject("match").AddComponent<HydraMatchData>();
            var state = new SerializedGameState
            {
                PlayerAccounts = new[] { new AccountID(Id("them")), new AccountID(Id("me")) },
                Entities = entity("mat", null, "com.sylevia.hydra.rules.entities.HydraPlayMat", null,
                    entity("p1", "me", "com.sylevia.hydra.rules.entities.HydraPlayerEntity", null,
                        entity("hand1", "me", "com.sylevia.hydra.rules.entities.HydraPlayArea", "hand")),
                    entity("p2", "them", "com.sylevia.hydra.rules.entities.HydraPlayerEntity", null,
                        entity("hand2", "them", "com.sylevia.hydra.rules.entities.HydraPlayArea", "hand")))
            };
            // The local account is the second in PlayerAccounts, yet the asserts below see it as
            // Player1 and the other account as Player2: the local account, not the list order,
            // decides which player is Player1.
            match.Configure(state, new AccountID(Id("me")));

            var added = new EntityAdded { EntityID = new EntityID(Id("card")), OwningPlayerID = new AccountID(Id("me")), ParentEntityID = new EntityID(Id("hand1")) };
            // The factory turns the message into its command; the predicate given is false for
            // every message.
            var command = new MessageCommands(m => false).Create(added);
            command.Execute();
            // RunUntil pumps frames until the command reports completion or 10 frames pass, and
            // returns whether it completed.
            Assert.True(PlayerLoop.RunUntil(() => command.Completed, 10));

            Assert.True(match.Initialized);
            Assert.Equal(new AccountID(Id("them")), match.Player2AccountID);
            // The card lands under hand1, the local player's hand; the opponent's hand stays
            // empty.
            Assert.Single(HydraMatchData.Find().Entities.Player1.Hand.Children);
            Assert.Empty(match.Entities.Player2.Hand.Children);
        }
    
        [Fact]
        public void AnEffectMessagePlaysTheEffectItNamesAndClearsIt()
        {
            PlayerLoop.Reset();
            Finder.ClearCache();
            new GameObject("managers").AddComponent<CommandExecutor>();
            var match = new GameObject("match").AddComponent<HydraMatchData>();
            match.Configure(new SerializedGameState
            {
                PlayerAccounts = new[] { new AccountID(Id("them")), new AccountID(Id("me")) },
                Entities = entity("mat", null, "com.sylevia.hydra.rules.entities.HydraPlayMat", null,
                    entity("p1", "me", "com.sylevia.hydra.rules.entities.HydraPlayerEntity", null,
                        entity("hand1", "me", "com.sylevia.hydra.rules.entities.HydraPlayArea", "hand")),
                    entity("p2", "them", "com.sylevia.hydra.rules.entities.HydraPlayerEntity", null))
            }, new AccountID(Id("me")));

            var summon = new hydra.match.messages.SummonEffect { Source = new EntityID(Id("hand1")) };
            var command = new MessageCommands(m => false).Create(summon);
            // The summon message maps to the deploy effect command.
            Assert.IsType<DeployEffectCommand>(command);
            command.Execute();

            // Up to 200 frames are allowed, since the effect plays over time before the command
            // completes.
            Assert.True(PlayerLoop.RunUntil(() => command.Completed, 200));
            var area = Object.FindObjectOfType<MatchEffectsArea>();
            // The effect area holds the effect config named for a trigger, showing which effect
            // the message chose.
            Assert.Equal("matchEffects/trigger", area.GetComponentInChildren<MatchEffectConfig>().name);
            // Within 10 more frames the area is removed again.
            Assert.True(PlayerLoop.RunUntil(() => Object.FindObjectOfType<MatchEffectsArea>() == null, 10));
        }

        [Fact]
        public void ADamageSequenceAnimatesThenUpdatesTheCard()
        {
            PlayerLoop.Reset();
            Finder.ClearCache();
            new GameObject("managers").AddComponent<CommandExecutor>();
            // A MatchModel component is added only in this test, alongside the command executor
            // and the match data.
            new GameObject("matchModel").AddComponent<MatchModel>();
            var match = new GameObject("match").AddComponent<HydraMatchData>();
            match.Configure(new SerializedGameState
            {
                PlayerAccounts = new[] { new AccountID(Id("them")), new AccountID(Id("me")) },
                Entities = entity("mat", null, "com.sylevia.hydra.rules.entities.HydraPlayMat", null,
                    entity("p1", "me", "com.sylevia.hydra.rules.entities.HydraPlayerEntity", null),
                    entity("p2", "them", "com.sylevia.hydra.rules.entities.HydraPlayerEntity", null))
            }, new AccountID(Id("me")));

            var target = new EntityID(Id("p2"));
            // The damage effect names 3 points, but the card's health comes from the attribute
            // step that follows.
            var hit = new DamageEffectCommand(new hydra.match.effects.DamageEffect { EntityID = target, DamageSource = new EntityID(Id("p1")), DamageAmount = 3 });
            var health = new solnerex.core.match.commands.messageCommands.AttributeModifiedCommand(target, HydraAttributes.HydraHealth.Factory(17));
            // The sequence runs its steps in list order: the damage animation, then the health
            // update.
            var damage = new DamageSequence(new solnerex.core.match.sequence.SequenceID(Id("seq")), "DamageSequence", new List<Command> { hit, health });
            damage.Execute();

            Assert.True(PlayerLoop.RunUntil(() => damage.Completed, 50));
            // Health ends at 17 because the attribute step sets it; the value is not derived from
            // the 3 points of damage.
            Assert.Equal(17, match.Entities.All[target].GetAttribute(HydraAttributes.HydraHealth).Value);
        }

        [Fact]
        public void APreAttackSequenceIsBuiltByItsRegisteredConstructorAndRunsItsSteps()
        {
            PlayerLoop.Reset();
            Finder.ClearCache();
            new GameObject("managers").AddComponent<CommandExecutor>();
            var match = new GameObject("match").AddComponent<HydraMatchData>();
            match.Configure(new SerializedGameState
            {
                PlayerAccounts = new[] { new AccountID(Id("them")), new AccountID(Id("me")) },
                Entities = entity("mat", null, "com.sylevia.hydra.rules.entities.HydraPlayMat", null,
                    entity("p1", "me", "com.sylevia.hydra.rules.entities.HydraPlayerEntity", null),
                    entity("p2", "them", "com.sylevia.hydra.rules.entities.HydraPlayerEntity", null))
            }, new AccountID(Id("me")));

            var me = new EntityID(Id("p1"));
            var step = new solnerex.core.match.commands.messageCommands.AttributeModifiedCommand(me, HydraAttributes.HydraHealth.Factory(12));
            // The factory picks the sequence class by the name passed to Create.
            solnerex.core.match.sequence.commands.ISequenceToCommandFactory sequences = new hydra.match.delorean.HydraSequenceCommands();
            // The sequence name maps to PreAttackSequence; its one step sets the local player's
            // health to 12.
            var command = sequences.Create(new solnerex.core.match.sequence.SequenceID(Id("seq")), "PreAttackSequence", null, new List<Command> { step }, true);
            Assert.IsType<hydra.match.commands.sequences.PreAttackSequence>(command);
            command.Execute();

            Assert.True(PlayerLoop.RunUntil(() => command.Completed, 50));
            // The step ran inside the sequence: the local player's health now reads 12.
            Assert.Equal(12, match.Entities.All[me].GetAttribute(HydraAttributes.HydraHealth).Value);
        }

        [Fact]
        public void ANoProphecySequenceMovesTheCardWithItsFlight()
        {
            // Adds the command executor and renderer manager to a fresh loop.
            var managers = matchManagers();
            var match = new GameObject("match").AddComponent<HydraMatchData>();
            match.Configure(new SerializedGameState
            {
                PlayerAccounts = new[] { new AccountID(Id("them")), new AccountID(Id("me")) },
                Entities = entity("mat", null, "com.sylevia.hydra.rules.entities.HydraPlayMat", null,
                    entity("p1", "me", "com.sylevia.hydra.rules.entities.HydraPlayerEntity", null,
                        entity("deck1", "me", "com.sylevia.hydra.rules.entities.HydraPlayArea", "deck"),
                        entity("discard1", "me", "com.sylevia.hydra.rules.entities.HydraPlayArea", "discard"),
                        entity("hand1", "me", "com.sylevia.hydra.rules.entities.HydraPlayArea", "hand",
                            entity("card", "me", "com.sylevia.hydra.rules.entities.HydraCard", null))),
                    entity("p2", "them", "com.sylevia.hydra.rules.entities.HydraPlayerEntity", null))
            }, new AccountID(Id("me")));
            var curves = new GameObject("curves");
            var clips = curves.AddComponent<CardAnimations>();
            // Every move animation falls back to this half-second default clip.
            clips.Default = new AnimationClip { name = "default", length = 0.5f };
            curves.AddComponent<MatchCurves>();
            curves.AddComponent<MoveAnimations>();
            // One frame lets the newly added curve and animation components start before the
            // sequence needs them.
            PlayerLoop.Frame();

            var card = new EntityID(Id("card"));
            var move = new solnerex.core.match.commands.messageCommands.EntityMovedCommand(card, new EntityID(Id("discard1")));
            solnerex.core.match.sequence.commands.ISequenceToCommandFactory sequences = new hydra.match.delorean.HydraSequenceCommands();
            // The server's name NoProphecy maps to NoReactionSequence.
            var command = sequences.Create(new solnerex.core.match.sequence.SequenceID(Id("seq")), "NoProphecy", null, new List<Command> { move }, true);
            Assert.IsType<hydra.match.commands.sequences.NoReactionSequence>(command);
            command.Execute();

            // The card's flight plays over many frames, so up to 500 are allowed.
            Assert.True(PlayerLoop.RunUntil(() => command.Completed, 500));
            // After the flight the card is under the discard pile, and the hand is empty.
            Assert.Single(match.Entities.Player1.Discard.Children);
            Assert.Empty(match.Entities.Player1.Hand.Children);
        }

        // The server's lane move names its source in the effect; its sequence flies that card
        // into the other lane.
        [Fact]
        public void ALaneMoveSequenceFliesItsSourceIntoTheOtherLane()
        {
            var managers = matchManagers();
            // This test also adds the card configurations, which the lane move's presentation
            // reads.
            managers.AddComponent<Configurations>();
            var match = new GameObject("match").AddComponent<HydraMatchData>();
            match.Configure(new SerializedGameState
            {
                PlayerAccounts = new[] { new AccountID(Id("them")), new AccountID(Id("me")) },
                Entities = entity("mat", null, "com.sylevia.hydra.rules.entities.HydraPlayMat", null,
                    entity("p1", "me", "com.sylevia.hydra.rules.entities.HydraPlayerEntity", null,
                        entity("deck1", "me", "com.sylevia.hydra.rules.entities.HydraPlayArea", "deck"),
                        entity("discard1", "me", "com.sylevia.hydra.rules.entities.HydraPlayArea", "discard"),
                        entity("hand1", "me", "com.sylevia.hydra.rules.entities.HydraPlayArea", "hand"),
                        entity("lane1", "me", "com.sylevia.hydra.rules.entities.HydraPlayArea", "fieldLane",
                            entity("card", "me", "com.sylevia.hydra.rules.entities.HydraCard", null)),
                        entity("lane2", "me", "com.sylevia.hydra.rules.entities.HydraPlayArea", "shadowLane"),
                        entity("prophecy1", "me", "com.sylevia.hydra.rules.entities.HydraPlayArea", "prophecyPile"),
                        entity("left1", "me", "com.sylevia.hydra.rules.entities.HydraPlayArea", "leftEnchantmentArea"),
                        entity("right1", "me", "com.sylevia.hydra.rules.entities.HydraPlayArea", "rightEnchantmentArea")),
                    entity("p2", "them", "com.sylevia.hydra.rules.entities.HydraPlayerEntity", null))
            }, new AccountID(Id("me")));
            var curves = new GameObject("curves");
            curves.AddComponent<CardAnimations>().Default = new AnimationClip { name = "default", length = 0.5f };
            curves.AddComponent<MatchCurves>();
            curves.AddComponent<MoveAnimations>();
            PlayerLoop.Frame();

            var card = new EntityID(Id("card"));
            // The creature parts its archetype gives the card.
            var creature = new MutableAttributes(HydraAttributes.Definitions);
            creature.SetAttribute(HydraAttributes.HydraCardType.Factory(hydra.enums.CardTypes.Creature));
            // The card entity gets the creature's type, health, strength, rarity and keyword data
            // before the effect is built from it.
            match.Entities.All[card].Composition.Add(new HydraCardTypeData(creature), new HydraHealth(creature), new HydraStrength(creature), new HydraRarityData(creature), new HydraKeywordData(creature));
            // The effect names the card as its source; the move step below is the actual change of
            // lane.
            var effect = new MessageCommands(m => false).Create(new MoveToOtherLaneEffect { Source = card });
            var move = new solnerex.core.match.commands.messageCommands.EntityMovedCommand(card, new EntityID(Id("lane2")));
            solnerex.core.match.sequence.commands.ISequenceToCommandFactory sequences = new hydra.match.delorean.HydraSequenceCommands();
            var command = sequences.Create(new solnerex.core.match.sequence.SequenceID(Id("seq")), "MoveToOtherLaneSequence", null, new List<Command> { effect, move }, true);
            // Of the two steps, the sequence takes the entity move as its primary move, the one
            // whose card it flies.
            Assert.Same(move, Assert.IsType<MoveToOtherLaneSequence>(command).PrimaryMove);
            command.Execute();

            Assert.True(PlayerLoop.RunUntil(() => command.Completed, 500));
            // The card's parent is now lane2, the other lane.
            Assert.Equal(new EntityID(Id("lane2")), match.Entities.All[card].Parent.EntityID);
        }

        [Fact]
        public void TheLocalPlayersMultiDrawEndsTheRedrawMode()
        {
            var managers = matchManagers();
            managers.AddComponent<Configurations>();
            managers.AddComponent<MulliganConfig>();
            managers.AddComponent<AudioController>();
            var session = new GameObject("session").AddComponent<solnerex.core.session.SessionProvider>();
            var accounts = session.gameObject.AddComponent<AccountProvider>();
            // The account's ID matches the local player's, so the match treats the card's owner as
            // the local player.
            accounts.SetFactory(new hydra.data.account.HydraAccountProvider());
            accounts.Initialize(new SerializableAccount { AccountID = new AccountID(Id("me")), Attributes = new MutableAttributes() });
            var match = new GameObject("match").AddComponent<HydraMatchData>();
            match.Configure(new SerializedGameState
            {
                PlayerAccounts = new[] { new AccountID(Id("them")), new AccountID(Id("me")) },
                Entities = entity("mat", null, "com.sylevia.hydra.rules.entities.HydraPlayMat", null,
                    entity("p1", "me", "com.sylevia.hydra.rules.entities.HydraPlayerEntity", null,
                        entity("deck1", "me", "com.sylevia.hydra.rules.entities.HydraPlayArea", "deck",
                            entity("card", "me", "com.sylevia.hydra.rules.entities.HydraCard", null)),
                        entity("hand1", "me", "com.sylevia.hydra.rules.entities.HydraPlayArea", "hand")),
                    entity("p2", "them", "com.sylevia.hydra.rules.entities.HydraPlayerEntity", null))
            }, new AccountID(Id("me")));
            var clips = new GameObject("curves").AddComponent<CardAnimations>();
            // The default clip and the deck-to-mulligan clip are one object, so every flight here
            // uses the same half-second clip.
            clips.Default = clips.PlayerDeckToMulligan = new AnimationClip { name = "toMulligan", length = 0.5f };
            PlayerLoop.Frame();
            // One frame after configure, the redraw mode is already active.
            Assert.True(match.Mulligan.Active);

            var move = new solnerex.core.match.commands.messageCommands.EntityMovedCommand(new EntityID(Id("card")), new EntityID(Id("hand1")));
            solnerex.core.match.sequence.commands.ISequenceToCommandFactory sequences = new hydra.match.delorean.HydraSequenceCommands();
            // MultiDraw wraps a single move of the local player's card from deck to hand.
            var command = sequences.Create(new solnerex.core.match.sequence.SequenceID(Id("seq")), "MultiDraw", null, new List<Command> { move }, true);
            command.Execute();

            Assert.True(PlayerLoop.RunUntil(() => command.Completed, 500));
            Assert.Single(match.Entities.Player1.Hand.Children);
            // Once the draw completes the card is in hand and the redraw mode has ended.
            Assert.False(match.Mulligan.Active);
        }

        // The scene's card configurations.
        class Configurations : MonoBehaviour, solnerex.core.rendererManagement.IConfigurationFactory
        {
            public void PrimeConfigurations() { }
            public solnerex.core.rendererManagement.configData.VisibilityConfiguration GetConfiguration() { return new solnerex.core.rendererManagement.configData.VisibilityConfiguration(); }
        }

        [Fact]
        public void AnOpponentsDiscardFromHandGoesThroughThePresentAreaToTheirDiscardPile()
        {
            var managers = matchManagers();
            var match = new GameObject("match").AddComponent<HydraMatchData>();
            match.Configure(new SerializedGameState
            {
                PlayerAccounts = new[] { new AccountID(Id("them")), new AccountID(Id("me")) },
                Entities = entity("mat", null, "com.sylevia.hydra.rules.entities.HydraPlayMat", null,
                    entity("p1", "me", "com.sylevia.hydra.rules.entities.HydraPlayerEntity", null,
                        entity("deck1", "me", "com.sylevia.hydra.rules.entities.HydraPlayArea", "deck"),
                        entity("discard1", "me", "com.sylevia.hydra.rules.entities.HydraPlayArea", "discard"),
                        entity("hand1", "me", "com.sylevia.hydra.rules.entities.HydraPlayArea", "hand"),
                        entity("lane1", "me", "com.sylevia.hydra.rules.entities.HydraPlayArea", "fieldLane"),
                        entity("lane2", "me", "com.sylevia.hydra.rules.entities.HydraPlayArea", "shadowLane"),
                        entity("prophecy1", "me", "com.sylevia.hydra.rules.entities.HydraPlayArea", "prophecyPile"),
                        entity("left1", "me", "com.sylevia.hydra.rules.entities.HydraPlayArea", "leftEnchantmentArea"),
                        entity("right1", "me", "com.sylevia.hydra.rules.entities.HydraPlayArea", "rightEnchantmentArea")),
                    entity("p2", "them", "com.sylevia.hydra.rules.entities.HydraPlayerEntity", null,
                        entity("deck2", "them", "com.sylevia.hydra.rules.entities.HydraPlayArea", "deck"),
                        entity("discard2", "them", "com.sylevia.hydra.rules.entities.HydraPlayArea", "discard"),
                        entity("hand2", "them", "com.sylevia.hydra.rules.entities.HydraPlayArea", "hand",
                            entity("card", "them", "com.sylevia.hydra.rules.entities.HydraCard", null))))
            }, new AccountID(Id("me")));
            var curves = new GameObject("curves");
            curves.AddComponent<CardAnimations>().Default = new AnimationClip { name = "default", length = 0.5f };
            curves.AddComponent<MatchCurves>();
            curves.AddComponent<MoveAnimations>();
            managers.AddComponent<Configurations>();
            var center = new GameObject("present").AddComponent<CardPresentArea>();
            var hud = new GameObject("hud");
            // The HUD is kept inactive while its particle fields are filled; Unity does not run
            // Awake on a component of an inactive object until the object is activated.
            hud.SetActive(false);
            var effects = hud.AddComponent<cardinal.match.UI.HUDEffects>();
            // Each private ParticleSystem field gets its own GameObject named after the field, so
            // the name of a playing system tells which field played.
            foreach (var field in typeof(cardinal.match.UI.HUDEffects).GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance))
                if (field.FieldType == typeof(ParticleSystem))
                    field.SetValue(effects, new GameObject(field.Name).AddComponent<ParticleSystem>());
            hud.SetActive(true);
            PlayerLoop.Frame();

            var card = new EntityID(Id("card"));
            var move = new solnerex.core.match.commands.messageCommands.EntityMovedCommand(card, new EntityID(Id("discard2")));
            solnerex.core.match.sequence.commands.ISequenceToCommandFactory sequences = new hydra.match.delorean.HydraSequenceCommands();
            // Discard maps to DiscardSequence, and its only step moves the opponent's card from
            // hand to their discard pile.
            var command = sequences.Create(new solnerex.core.match.sequence.SequenceID(Id("seq")), "Discard", null, new List<Command> { move }, true);
            Assert.IsType<hydra.match.commands.sequences.DiscardSequence>(command);
            command.Execute();

            Assert.True(PlayerLoop.RunUntil(() => command.Completed, 500));
            // The card passed through the present area, but that area is empty again when the
            // sequence ends.
            Assert.Null(center.Card);
            Assert.Single(match.Entities.Player2.Discard.Children);
            Assert.Empty(match.Entities.Player2.Hand.Children);
            ParticleSystem[] played = System.Array.FindAll(Object.FindObjectsOfType<ParticleSystem>(), p => p.isPlaying);
            // Exactly one particle system is playing afterwards, the opponent's death effect.
            Assert.Equal("player2DeathEffect", Assert.Single(played).name);
        }

        // A present sequence shows the card introduced in it in its controlling player's present
        // area until the reset that follows, then takes it back; the steps between run while it
        // is shown.
        [Theory]
        [InlineData("p1")]
        [InlineData("p2")]
        public void APresentSequenceShowsItsIntroducedCardUntilItsReset(string controller)
        {
            var managers = matchManagers();
            managers.AddComponent<Configurations>();
            var match = new GameObject("match").AddComponent<HydraMatchData>();
            var hand = entity("hand", "me", "com.sylevia.hydra.rules.entities.HydraPlayArea", "hand",
                entity("card", "me", "com.sylevia.hydra.rules.entities.HydraCard", null));
            ((MutableAttributes)hand.Attributes).SetAttribute(HydraAttributes.HydraControllingPlayer.Factory(new EntityID(Id(controller))));
            match.Configure(new SerializedGameState
            {
                PlayerAccounts = new[] { new AccountID(Id("them")), new AccountID(Id("me")) },
                Entities = entity("mat", null, "com.sylevia.hydra.rules.entities.HydraPlayMat", null,
                    entity("p1", "me", "com.sylevia.hydra.rules.entities.HydraPlayerEntity", null,
                        entity("deck1", "me", "com.sylevia.hydra.rules.entities.HydraPlayArea", "deck"),
                        entity("discard1", "me", "com.sylevia.hydra.rules.entities.HydraPlayArea", "discard"),
                        hand),
                    entity("p2", "them", "com.sylevia.hydra.rules.entities.HydraPlayerEntity", null))
            }, new AccountID(Id("me")));
            var curves = new GameObject("curves");
            curves.AddComponent<CardAnimations>().Default = new AnimationClip { name = "default", length = 0.5f };
            curves.AddComponent<MatchCurves>();
            curves.AddComponent<MoveAnimations>();
            var farm = curves.AddComponent<cardinal.src.prefabs.KabbageFarm>();
            // Fills the farm's private kabbages field with an empty lookup by reflection before
            // the farm runs its first frame.
            typeof(cardinal.src.prefabs.KabbageFarm).GetField("kabbages", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .SetValue(farm, new cardinal.src.prefabs.KabbageLookup());
            // Each present area's side is a private field, set here by reflection: one area per
            // player's right side.
            var areaField = typeof(CardPresentArea).GetField("area", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            var mine = new GameObject("mine").AddComponent<CardPresentArea>();
            areaField.SetValue(mine, CardPresentArea.Area.Player1Right);
            var theirs = new GameObject("theirs").AddComponent<CardPresentArea>();
            areaField.SetValue(theirs, CardPresentArea.Area.Player2Right);
            // The area named by the controller must show the card, and the other must not.
            var area = controller == "p1" ? mine : theirs;
            var other = controller == "p1" ? theirs : mine;
            PlayerLoop.Frame();

            var card = new EntityID(Id("card"));
            // The card is introduced with an empty attribute map from the card game's table.
            var intro = new solnerex.core.match.commands.messageCommands.EntityIntroducedCommand(new EntityIntroduced { EntityID = card, EntityName = "card", AttributeMap = new MutableAttributes(HydraAttributes.Definitions) });
            solnerex.core.data.composition.DataComposition shown = null, shownInOther = null;
            // Runs between the introduction and the reset, recording what each area shows while
            // the sequence is mid-way.
            var look = new AtomicAction(() => { shown = area.Card; shownInOther = other.Card; });
            var reset = new solnerex.core.match.commands.messageCommands.AttributesResetCommand(new AttributesReset { EntityID = card });
            solnerex.core.match.sequence.commands.ISequenceToCommandFactory sequences = new hydra.match.delorean.HydraSequenceCommands();
            // The steps run in order: introduce, look, reset; the sequence must show the card from
            // the first until the last.
            var command = sequences.Create(new solnerex.core.match.sequence.SequenceID(Id("seq")), "Present", null, new List<Command> { intro, look, reset }, true);
            Assert.IsType<hydra.match.commands.sequences.PresentSequence>(command);
            command.Execute();

            // Up to 2000 frames, since showing and taking back the card both animate.
            Assert.True(PlayerLoop.RunUntil(() => command.Completed, 2000));
            // Mid-sequence the controller's area held the introduced card's own composition, the
            // other area held nothing, and after the reset the card was taken back.
            Assert.Same(match.Entities.All[card].Composition, shown);
            Assert.Null(shownInOther);
            Assert.Null(area.Card);
        }
    }
}

namespace Game.Tests
{
    using cardinal.src.rewards.data;
    using hydra.dailyGoals;
    using hydra.enums;
    using hydra.match.messages;
    using solnerex.core;
    using solnerex.core.achievements;
    using solnerex.core.attributes;
    using solnerex.core.commands;
    using solnerex.core.data;
    using solnerex.core.data.async;
    using solnerex.core.session;
    using UnityEngine;

    [Collection("Engine")]
    public class HydraGoalsTests
    {
        // A title earned in a match comes back in the game result's quest deltas; the completion
        // message's command hands them to the match's end model as the results screen's titles batch.
        // The account's known achievements, as the server's achievements list gives them.
        class Known : VersionedModel, IAchievementsSource
        {
            /// <summary>
            /// One known achievement keyed by its ID; the source is always initialized, so nothing
            /// is requested from a server.
            /// </summary>
            public Known(AchievementComponent achievement)
            {
                var all = new Dictionary<AchievementID, AchievementComponent> { { achievement.AchievementID, achievement } };
                All = new ReadOnlyDictionary<AchievementID, AchievementComponent>(all);
            }
            public bool Initialized { get { return true; } }
            public ReadOnlyDictionary<AchievementID, AchievementComponent> All { get; private set; }
            public void Request() { }
        }

        [Fact]
        public void AnAchievementCompletedInAMatchGivesATitleReward()
        {
            PlayerLoop.Reset();
            Finder.ClearCache();
            // Runs before the message is deserialized; the JSON names its types by name, as in
            // HydraGameCompleted and the two quest delta names.
            ReflectionTypeInitializer.Initialize();
            // Fresh Guid strings, so the title and the guild quest cannot share an ID with each
            // other or with another run.
            string title = Guid.NewGuid().ToString(), next = Guid.NewGuid().ToString();
            new GameObject("session").AddComponent<Achievements>().SetSource(new Known(new AchievementComponent(new AchievementID(title), new solnerex.core.localization.LocalizableText("champion"))));
            // The result carries two quest deltas: the completed achievement, and a guild quest
            // moved to 1 of 3.
            var message = (HydraGameCompleted)global::JSON.Deserialize("{\"name\":\"HydraGameCompleted\",\"value\":{\"questDeltas\":["
                + "{\"name\":\"HydraAchievementCompleted\",\"id\":\"" + title + "\"},"
                + "{\"name\":\"GuildQuestProgressed\",\"info\":{\"id\":\"" + next + "\",\"guild\":\"Mages\",\"currentProgress\":1,\"maxProgress\":3}}]}}");

            new GameObject("executor").AddComponent<CommandExecutor>();
            // The completion command writes to this match's end model, which the asserts read.
            var match = new GameObject("match").AddComponent<HydraMatchData>();
            var command = new solnerex.core.match.commands.MessageCommands(m => false).Create(message);
            command.Execute();
            Assert.True(PlayerLoop.RunUntil(() => command.Completed, 10));

            var rewards = match.MatchEnd.Rewards;
            Assert.True(rewards.Any);
            // Exactly one batch holding exactly one reward: the completed achievement gives a
            // reward and the guild progress adds none to the batches.
            var reward = Assert.Single(Assert.Single(rewards.Batches).Rewards);
            // The reward's title ID is the achievement's ID from the message.
            Assert.Equal(new AchievementID(title), reward.Composition.GetOne<AchievementTitleData>().TitleID);
        }
    }
}

namespace Game.Tests
{
    using System.Diagnostics;
    using solnerex.core.archetypes;
    using solnerex.core.commands;
    using solnerex.core.data;
    using solnerex.core.deck;
    using solnerex.core.matchmaking;
    using solnerex.core.matchmaking.messages.outgoing;
    using solnerex.core.session;
    using solnerex.core.wargServer.connectors;
    using UnityEngine;

    /// <summary>The card game's jobs against one server stand-in (stubs/GameServer) over loopback.</summary>
    [Collection("Engine")]
    public class HydraServerTests : IDisposable
    {
        /// <summary>
        /// The server process started for this test instance; xUnit builds a new instance for each
        /// test, so every test gets its own process and port.
        /// </summary>
        private readonly Process server;
        private readonly int port;

        public HydraServerTests()
        {
            PlayerLoop.Reset();
            ReflectionTypeInitializer.Initialize();
            // launchServer starts the process and returns the port it listens on.
            server = ServerLinkTests.launchServer(out port);
        }

        public void Dispose()
        {
            PlayerLoop.Reset();
            // Kill(true) ends the whole process tree; WaitForExit makes sure it is gone before the
            // handle is disposed.
            if (!server.HasExited) server.Kill(true);
            server.WaitForExit();
            server.Dispose();
        }

        private SessionProvider connect(string name)
        {
            var session = new GameObject(name).AddComponent<SessionProvider>();
            // Connects to the loopback address on this instance's port, and the session is
            // initialized with the resulting connection.
            session.Initialize(new ThrottledGatewayConnector("127.0.0.1", port, false, "test", new Dictionary<string, string>(), null, null, null).Connect());
            return session;
        }

        // The account built by the program's own account factory carries the guild points the
        // daily goals read, and the goals load from the server's answers to their quest requests.
        [Fact]
        public void DailyGoalsLoadOnTheFactorysAccount()
        {
            var session = connect("session");
            var accounts = session.gameObject.AddComponent<solnerex.core.account.AccountProvider>();
            accounts.SetFactory(new hydra.data.account.HydraAccountProvider());
            var attributes = new MutableAttributes();
            // The account's guild points map gives Mages 7 points; the account's guild data reads
            // it back as 7 by enum value.
            attributes.GetAttribute(hydra.attributes.HydraAttributes.GuildPointsMap).Value = new Dictionary<string, int> { { "Mages", 7 } };
            accounts.Initialize(new solnerex.core.account.SerializableAccount { Attributes = attributes });
            var goals = session.gameObject.AddComponent<hydra.dailyGoals.WargDailyGoals>();
            // One frame lets the goals component start before its data is requested.
            PlayerLoop.Frame();

            ((solnerex.core.data.async.IAsyncData)goals).Request();

            // waitFor waits on the server's answers to the quest requests until the goals report
            // themselves initialized.
            Assert.True(ServerLinkTests.waitFor(() => goals.Initialized));
            Assert.Equal(7, accounts.Account.GetOne<AccountGuildData>().GetGuildPoints(hydra.enums.Guilds.Mages));
            // The goals hold an entry for the Mages guild whose name matches the enum's text.
            Assert.Equal("Mages", goals.GetGuild(hydra.enums.Guilds.Mages).Guild);
        }

        [Fact]
        public void TwoPlayersInOneQueueAreMatchedIntoOneGame()
        {
            var first = connect("first");
            var matchmaking = first.gameObject.AddComponent<MatchmakingProvider>();
            matchmaking.SetSource(new cardinal.matchMaking.CardinalMatchmakingSource(first));
            var request = new cardinal.src.matchMaking.commands.RequestMatch(new RequestQueueMatch(null, "versus", null));
            // The first player's request runs as a command, and the test waits until it reports
            // itself QUEUED in the versus queue.
            new GameObject("executor").AddComponent<CommandExecutor>().Execute(request);
            Assert.True(ServerLinkTests.waitFor(() => request.State != null && request.State.Status == Statuses.QUEUED));

            // The second player joins the same queue through a second session and source, without
            // a command.
            var second = new cardinal.matchMaking.CardinalMatchmakingSource(connect("second")).RequestMatch(new RequestQueueMatch(null, "versus", null));
            Assert.True(ServerLinkTests.waitFor(() => request.Completed && second.Status == Statuses.Found));
            Assert.False(request.Status().Failed);
            // Both players end up in one game: the first player's current match has the second
            // request's game ID.
            Assert.Equal(second.GameID, matchmaking.Current.GameID);
            // A found match can no longer be canceled.
            Assert.False(matchmaking.TryCancelRequest());
        }

        [Fact]
        public void ADeckFromTheServerTakesItsValidationFromTheSessionsOptions()
        {
            // The stand-in's session names no deckValidationEnabled option: validation is off.
            var session = connect("session");
            session.gameObject.AddComponent<HydraSessionOptions>();
            // One frame lets the options component start and read the session's options before the
            // deck is created.
            PlayerLoop.Frame();

            var deck = HydraDecks.Create(new SerializableDeck { DeckID = new DeckID(Guid.NewGuid()), Name = "Wolves", Attributes = new MutableAttributes(null), Piles = new Dictionary<string, ArchetypeID[]>() });
            // With validation off, a deck with no piles at all is still reported valid for the
            // Standard format.
            Assert.True(deck.GetOne<DeckValidationData>().IsValidFor(hydra.enums.DeckFormat.Standard));
        }
    }
}
