/*
 * Tests the game's data layer and settings: versioned models, lists and maps and the views that
 * follow them, player preferences kept in a file, and the wallet, deck and collection providers
 * that read from a source. Each test builds its objects directly, drives frames through PlayerLoop
 * where a view or component has to react, and checks values and versions, a larger Version being
 * how the tests tell that a change happened. The preference tests point PLAYERPREFS_FILE at a new
 * temporary file and restore the old setting afterwards. Small nested classes act as the
 * server-side sources for wallet and decks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using solnerex.core.archetypes;
using solnerex.core.attributes;
using solnerex.core.collection;
using solnerex.core.commerce;
using solnerex.core.data;
using solnerex.core.data.@async;
using solnerex.core.data.composition;
using solnerex.core.data.list;
using solnerex.core.deck;
using solnerex.core.localization;
using solnerex.core.session;
using solnerex.core.settings.playerPrefs.definitions;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("Engine")]
    public class DataAndSettingsTests
    {
        /// <summary>A view of the selection, as the program's views are written.</summary>
        private sealed class SelectionView : VersionedView<SelectedData<string>>
        {
            /// <summary>
            /// Each selection the view has been drawn with, in order, so a test can count the
            /// redraws.
            /// </summary>
            public readonly List<string> Shown = new List<string>();

            /// <summary>
            /// Runs on a frame when the model is dirty and appends the model's current selection.
            /// </summary>
            protected override void dirtyUpdate()
            {
                Shown.Add(Model.Selected);
            }
        }

        /// <summary>
        /// xUnit makes a new instance for each test, so every test starts from a reset loop.
        /// </summary>
        public DataAndSettingsTests()
        {
            PlayerLoop.Reset();
        }

        [Fact]
        public void AChangeToAVersionedModelReachesItsSubscribersAndViews()
        {
            var friends = new ListData<string>(new[] { "ann" });
            // A composition holding a selection and a list of friends; the view follows only the
            // selection.
            var data = new DataComposition(new SelectedData<string>(null), friends);
            var view = new GameObject("view").AddComponent<SelectionView>();
            view.Model = data.GetOne<SelectedData<string>>();
            // The first frame draws the view once, with the initial null selection.
            PlayerLoop.Frame();
            Assert.Equal(new string[] { null }, view.Shown);

            // A component finds its sibling through the composition; the change reaches the
            // listener at once and the view on the next frame, once.
            string heard = null;
            var selection = friends.GetOne<SelectedData<string>>();
            selection.OnSelectionChanged += s => heard = s;
            // The same value is set twice; after two frames the view has drawn "ann" only once, so
            // the repeated value draws nothing more.
            selection.Selected = "ann";
            selection.Selected = "ann";
            PlayerLoop.Frame();
            PlayerLoop.Frame();
            Assert.Equal("ann", heard);
            Assert.Equal(new[] { null, "ann" }, view.Shown);

            // A list change raises the version of the data that holds it.
            ulong before = friends.Version;
            ((VersionedList<string>)friends.List).Add("bob");
            Assert.True(friends.Version > before);
        }

        [Fact]
        public void AReadOnlyMapAndItsKeysFollowTheMapAndSameContentsKeepTheVersion()
        {
            // A map starting as {a:1}; keys is taken from the read-only view and read again after
            // the map changes.
            var map = new VersionedMap<string, int>(new Dictionary<string, int> { { "a", 1 } });
            var keys = map.AsReadOnly.Keys;
            Assert.Equal(new[] { "a" }, keys.ToArray());

            ulong version = map.AsReadOnly.Version;
            // Writing the same value to "a", then setting the same contents, must leave the
            // version where it was.
            map["a"] = 1;
            map.Set(new Dictionary<string, int> { { "a", 1 } });
            Assert.Equal(version, map.AsReadOnly.Version);

            // Different contents raise the version, and the keys taken earlier now read only "b":
            // Set replaced the contents whole rather than adding to them.
            map.Set(new Dictionary<string, int> { { "b", 2 } });
            Assert.True(map.AsReadOnly.Version > version);
            Assert.Equal(new[] { "b" }, keys.ToArray());
            Assert.Equal(2, map.AsReadOnly["b"]);
        }

        [Fact]
        public void APreferenceSetAndSavedIsReadBackAfterARestart()
        {
            // A new file name for each run, so no file from an earlier run is read.
            string file = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");
            // The variable names the preferences file; its old value is kept and put back in
            // finally.
            string previous = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
            Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", file);
            try
            {
                // A system preference named "volume" with default 5; it reads 5 before anything is
                // set.
                var volume = IntPrefDefinition.SystemPref("volume", 5);
                Assert.Equal(5, (int)volume);
                // Set(8) writes to the file; SetWithoutSave(9) changes only what this definition
                // returns.
                volume.Set(8);
                volume.SetWithoutSave(9);
                Assert.Equal(9, (int)volume);

                // A new definition starts with an empty cache, as after a restart: the saved value
                // comes back from the file, the unsaved one does not.
                var afterRestart = IntPrefDefinition.SystemPref("volume", 5);
                Assert.Equal(8, (int)afterRestart);
                Assert.Contains("volume", File.ReadAllText(file));

                // Deleting the stored value makes a fresh definition fall back to the default of
                // 5.
                afterRestart.Get().Delete();
                Assert.Equal(5, (int)IntPrefDefinition.SystemPref("volume", 5));
            }
            finally
            {
                Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", previous);
                // File.Delete does not throw if the file is missing.
                File.Delete(file);
            }
        }

        [Fact]
        public void AnEncryptedPreferenceIsStoredUnreadableAndReadBackWithItsPassword()
        {
            string file = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");
            string previous = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
            Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", file);
            try
            {
                // Read with "device-1" as its password; nothing is stored yet, so it reads as
                // empty.
                var password = EncryptedStringPrefDefinition.SystemPref("rememberedPassword", "device-1");
                Assert.Equal(string.Empty, (string)password);
                password.Set("hunter2");

                // The plain text must not appear in the file, yet a definition with the same
                // password reads it back.
                Assert.DoesNotContain("hunter2", File.ReadAllText(file));
                Assert.Equal("hunter2", (string)EncryptedStringPrefDefinition.SystemPref("rememberedPassword", "device-1"));

                // Another password can't decrypt it: the corrupt value is dropped and reads as empty.
                Assert.Equal(string.Empty, (string)EncryptedStringPrefDefinition.SystemPref("rememberedPassword", "device-2"));
            }
            finally
            {
                Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", previous);
                File.Delete(file);
            }
        }


        /// <summary>A wallet source holding gold, loaded on request, as the server's would be.</summary>
        private sealed class GoldSource : VersionedModel, IWalletSource, ICurrencyWallet
        {
            private int gold;

            /// <summary>
            /// False until Request is called, so the provider has a load to wait for.
            /// </summary>
            public bool Initialized { get; private set; }
            public WalletComponent Wallet { get { return null; } }
            /// <summary>
            /// Only currency 1 is read in this test; Get returns this same wallet for any name.
            /// </summary>
            public int CurrencyName { get { return 1; } }
            public ICurrencyWallet Get(int currencyName) { return this; }
            public int GetValue() { return gold; }
            /// <summary>
            /// Marks the source loaded and dirty, so whatever follows it sees the load.
            /// </summary>
            public void Request() { Initialized = true; markDirty(); }
            public void Set(int value) { gold = value; markDirty(); }
        }

        [Fact]
        public void AWalletChangeShowsThroughTheProviderAndItsComponent()
        {
            var source = new GoldSource();
            var provider = new GameObject("session").AddComponent<WalletProvider>();
            provider.SetSource(source);
            // Before the source is requested, Get throws; a second SetSource throws too, so a
            // provider keeps the first source it was given.
            Assert.Throws<InvalidOperationException>(() => provider.Get(1));
            Assert.Throws<InvalidOperationException>(() => provider.SetSource(new GoldSource()));

            ((IAsyncData)provider).Request();
            // A WalletComponent over the same source; its version and the provider's are taken
            // before the change.
            var wallet = new WalletComponent(source);
            ulong before = wallet.Version;
            ulong providerBefore = provider.Version;
            // Setting 250 on the source must show through both the provider and the component and
            // raise both versions.
            source.Set(250);

            Assert.Equal(250, provider.Get(1).GetValue());
            Assert.Equal(250, wallet.GetCurrency(1));
            Assert.True(wallet.Version > before);
            Assert.True(provider.Version > providerBefore);
        }

        /// <summary>
        /// The attribute the deck list reads each deck's name from, found by its ID.
        /// </summary>
        private static readonly AttributeDefinition<LocalizableText> DeckNameAttribute = new AttributeDefinition<LocalizableText>(201);

        /// <summary>The player's decks as the server would list them, built as the game builds them.</summary>
        private sealed class DeckList : VersionedModel, IDeckSource
        {
            private readonly Dictionary<DeckID, DeckComponent> decks = new Dictionary<DeckID, DeckComponent>();

            /// <summary>
            /// A new read-only wrapper over the same dictionary on each read.
            /// </summary>
            public ReadOnlyDictionary<DeckID, DeckComponent> All { get { return new ReadOnlyDictionary<DeckID, DeckComponent>(decks); } }
            public bool Initialized { get { return true; } }
            public void Request() { }

            /// <summary>
            /// Builds a DeckComponent from the serialized deck, puts it in a new composition with
            /// name data, stores it under its ID, replacing a deck with the same ID, and marks the
            /// list dirty.
            /// </summary>
            public DeckComponent Create(SerializableDeck deck)
            {
                var component = new DeckComponent(deck.DeckID, deck.Name, Pile.GetPiles(deck), deck.DeckLocked, deck.Attributes);
                var composition = new DataComposition();
                composition.Add(component);
                // The name data is built from the component's name attribute, and being in the
                // same composition it is what the deck's GetOne<DeckNameData> finds.
                composition.Add(new DeckNameData(((ReadOnlyAttributes)component).GetAttribute(DeckNameAttribute)));
                decks[component.DeckID] = component;
                markDirty();
                return component;
            }
        }

        [Fact]
        public void DecksListTheirPilesAndFollowAnUpdateOfTheSameDeck()
        {
            var decks = new GameObject("session").AddComponent<Decks>();
            // Not initialized before a source is set; DeckList reports itself initialized.
            Assert.False(decks.Initialized);
            decks.SetSource(new DeckList());

            var fire = new ArchetypeID(Guid.NewGuid());
            var water = new ArchetypeID(Guid.NewGuid());
            var id = new DeckID(Guid.NewGuid());
            // The main pile lists fire twice and water once.
            var serialized = new SerializableDeck
            {
                DeckID = id,
                Name = "Fire",
                Attributes = new MutableAttributes(null),
                Piles = new Dictionary<string, ArchetypeID[]> { { "main", new[] { fire, water, fire } } },
            };
            ulong listed = decks.Version;
            var deck = decks.Create(serialized);

            Assert.True(decks.Version > listed);
            Assert.Same(deck, decks.All[id]);
            // Piles are read as counts per card: main holds fire 2 times.
            Assert.Equal(2, deck.Piles["main"][fire]);
            Assert.Equal("Fire", deck.GetOne<DeckNameData>().Name);

            // An update of the same deck renames it and moves its version; the piles go back out
            // in their order.
            ulong version = deck.Version;
            serialized.Name = "Inferno";
            serialized.Piles["main"] = new[] { water, fire, fire };
            // The update keeps the DeckComponent itself and changes its name and piles in place.
            deck.UpdateWith(serialized);
            Assert.True(deck.Version > version);
            Assert.Equal("Inferno", deck.GetOne<DeckNameData>().Name);
            Assert.Equal(new[] { water, fire, fire }, deck.ToSerializableDeck().Piles["main"]);

            // A deck with another ID can't update this one, and its name stays.
            var other = new SerializableDeck { DeckID = new DeckID(Guid.NewGuid()), Name = "Other" };
            // An UpdateWith from a deck with a different ID throws and leaves the name unchanged.
            Assert.Throws<InvalidOperationException>(() => deck.UpdateWith(other));
            Assert.Equal("Inferno", deck.Name);
        }

        [Fact]
        public void ACampaignsRewardDeckIsGrantedOnceALoadedDeckShadowsIt()
        {
            var decks = new GameObject("session").AddComponent<Decks>();
            decks.SetSource(new DeckList());
            var scenario = new MutableAttributes(null);
            // The scenario names a new deck ID as its mandatory deck, the deck the reward is
            // about.
            scenario.SetAttribute(hydra.attributes.HydraAttributes.HydraMandatoryDeck.Factory(new DeckID(Guid.NewGuid())));
            var rewardDeck = scenario.GetAttribute(hydra.attributes.HydraAttributes.HydraMandatoryDeck);
            var reward = new cardinal.campaign.data.CampaignDeckReward(null, rewardDeck, decks);
            // No loaded deck shadows that ID yet, so the reward is not granted.
            Assert.False(reward.DeckAlreadyGranted);

            var attributes = new MutableAttributes(null);
            // A deck whose ShadowFor attribute names the reward deck; once CampaignDeckData is
            // added to its composition, the reward counts as granted.
            attributes.SetAttribute(hydra.attributes.HydraAttributes.ShadowFor.Factory(rewardDeck.Value));
            var copy = decks.Create(new SerializableDeck { DeckID = new DeckID(Guid.NewGuid()), Name = "Copy", Attributes = attributes, Piles = new Dictionary<string, ArchetypeID[]>() });
            copy.Composition.Add(new CampaignDeckData(copy));
            Assert.True(reward.DeckAlreadyGranted);
        }

        [Fact]
        public void TheCollectionFillsFromTheServersCountsAndShowsThem()
        {
            ReflectionTypeInitializer.Initialize();
            var session = new GameObject("session").AddComponent<SessionProvider>();
            var collection = session.gameObject.AddComponent<Collection>();
            // The collection reads its counts from the session's messages and stays uninitialized
            // until the first list arrives.
            collection.SetSource(new WargCollectionSource(session));
            Assert.False(collection.Initialized);

            var fire = new ArchetypeID(Guid.NewGuid());
            var water = new ArchetypeID(Guid.NewGuid());
            // A CollectionCountFound message with one entry: fire with 2 tradable and 1
            // non-tradable copy.
            object found = JSON.Deserialize("{\"name\":\"CollectionCountFound\",\"value\":{\"collectionCountList\":["
                + "{\"archetypeID\":\"" + fire + "\",\"tradable\":2,\"nontradable\":1}]}}");
            ulong version = collection.Version;
            // Dispatching it fills the collection: fire totals 2 + 1 = 3, 2 of them tradable, and
            // water, not listed, counts 0.
            session.DispatchOfflineMessage(found, true);

            Assert.True(collection.Initialized);
            Assert.True(collection.Version > version);
            Assert.Same(collection, Collection.Find());
            Assert.Equal(3, collection.GetTotalCount(fire));
            Assert.Equal(2, collection.CardCounts[fire].Tradable);
            Assert.Equal(0, collection.GetTotalCount(water));

            // A later list replaces the earlier one whole.
            session.DispatchOfflineMessage(JSON.Deserialize("{\"name\":\"CollectionCountFound\",\"value\":{\"collectionCountList\":["
                + "{\"archetypeID\":\"" + water + "\",\"tradable\":0,\"nontradable\":4}]}}"), true);
            // After the second list, water has 0 + 4 = 4 and fire, missing from it, drops to 0.
            Assert.Equal(4, collection.GetTotalCount(water));
            Assert.Equal(0, collection.GetTotalCount(fire));
        }
    }
}
