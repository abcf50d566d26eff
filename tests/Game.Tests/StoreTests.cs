/*
 * Tests for the game's store, commerce, reward and title code, run under xUnit in the "Engine"
 * collection. xUnit makes a new instance for each test, so the constructor runs before every test.
 * It resets the player loop and the finder cache, then builds a "session" object holding a wallet
 * provider fed from this instance's Gold model, a locale provider and a command executor; several
 * tests later find that object by name and add components to it. Tests that need a server start a
 * process with ServerLinkTests.launchServer, connect to it over loopback through
 * ThrottledGatewayConnector, and kill the process in their finally block. Commands are started
 * with CommandUtil.Execute and awaited by polling PlayerLoop.RunUntil or ServerLinkTests.waitFor,
 * while the private helper set writes non-public fields to wire components together the way a
 * scene would.
 */
using cardinal.src.localization;
using cardinal.src.rewards.commands;
using cardinal.src.rewards.data;
using cardinal.src.rewards.rendering;
using cardinal.src.store.iapstore;
using hydra.attributes;
using hydra.enums;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.commerce;
using solnerex.core.data.@async;
using solnerex.core.attributes;
using solnerex.core.localization;
using solnerex.iap.google;
using solnerex.iap.store;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Tests in one xUnit collection never run in parallel with each other, which matters here
    /// because they share PlayerLoop, Finder and scene objects found by name.
    /// </summary>
    [Collection("Engine")]
    public class StoreTests
    {
        /// <summary>The player's gold, as the server's wallet would hold it.</summary>
        private sealed class Gold : VersionedModel, IWalletSource, ICurrencyWallet
        {
            /// <summary>
            /// Starts at zero for each test; only Set changes it.
            /// </summary>
            private int gold;

            /// <summary>
            /// Always reports itself loaded, so anything that waits for the wallet reads the
            /// balance at once and Request has nothing to do.
            /// </summary>
            public bool Initialized { get { return true; } }
            public WalletComponent Wallet { get { return null; } }
            public int CurrencyName { get { return CurrencyNames.Gold; } }
            /// <summary>
            /// Returns this model for any currency name, so every currency the code asks for reads
            /// the same gold balance.
            /// </summary>
            public ICurrencyWallet Get(int currencyName) { return this; }
            public int GetValue() { return gold; }
            public void Request() { }
            /// <summary>
            /// The value is stored before markDirty is called, so anything reacting to the change
            /// already sees the new balance.
            /// </summary>
            public void Set(int value) { gold = value; markDirty(); }
        }

        /// <summary>
        /// A new Gold per test instance, so every test begins with a balance of zero; the
        /// constructor hands it to the wallet provider.
        /// </summary>
        private readonly Gold gold = new Gold();

        public StoreTests()
        {
            // Clears the loop and the cached lookups so that nothing a previous test created is
            // found through them.
            PlayerLoop.Reset();
            Finder.ClearCache();
            // The name "session" is the one later tests pass to GameObject.Find when they need
            // this object.
            var session = new GameObject("session");
            session.AddComponent<WalletProvider>().SetSource(gold);
            session.AddComponent<LocaleProvider>();
            session.AddComponent<CommandExecutor>();
        }

        /// <summary>
        /// Builds a pack offer with one gold price attribute per entry of goldPrices and
        /// googlePlayID as its in-app offer ID; a null entry is passed through unchanged as an
        /// empty price.
        /// </summary>
        private static HydraProductData product(string googlePlayID, params int?[] goldPrices)
        {
            var attributes = new MutableAttributes();
            // Each price is its own attribute keyed by CurrencyNames.Gold, so product(null, 0,
            // 250) yields two gold price attributes before the offer applies any filtering.
            var prices = new IAttribute<int?>[goldPrices.Length];
            for (int i = 0; i < prices.Length; i++)
                prices[i] = new MutableAttribute<int?>(CurrencyNames.Gold) { Value = goldPrices[i] };
            attributes.GetAttribute(HydraAttributes.Price).Value = prices;
            attributes.GetAttribute(HydraAttributes.IABOfferID).Value = googlePlayID;
            // The product type attribute is keyed 0 and holds Packs; the null and the 1 in the
            // next call are passed as shown.
            var type = new MutableAttribute<ProductTypes?>(0) { Value = ProductTypes.Packs };
            return new HydraProductData(type, null, 1, attributes);
        }

        // An offer's gold price: zero and out-of-range entries are dropped, and the player can afford
        // it from an exact balance up.
        [Fact]
        public void AGoldPriceIsAffordableFromTheExactBalanceUp()
        {
            // Three gold prices: 0, 250 and 2000000; the asserts show that only 250 survives as an
            // offer price.
            var offer = product(null, 0, 250, 2000000);

            Assert.Single(offer.Prices);
            Assert.Equal(250, offer.GetVirtualPrice(CurrencyNames.Gold).Price);
            Assert.False(offer.HasRmtPrice);
            // With the balance at 249 the offer is out of reach and at 250 it can be bought, so
            // affordability is a balance at or above the price; CanAfford reads the Gold model
            // through the wallet provider set up in the constructor.
            gold.Set(249);
            Assert.False(offer.CanAfford);
            gold.Set(250);
            Assert.True(offer.CanAfford);

            // Index 0 selects the single remaining price; index 5 is beyond that one price and
            // leaves no selection.
            offer.SelectPrice(0);
            Assert.Same(offer.Prices[0], offer.SelectedPrice);
            offer.SelectPrice(5);
            Assert.Null(offer.SelectedPrice);
        }

        // The currency caps come from the server's message; each message replaces the whole set, so
        // a currency it leaves out has no cap any more.
        [Fact]
        public void TheCurrencyCapsAreTheServersLatestSet()
        {
            // Runs before the session is made, as it does in every test here that dispatches
            // server messages.
            solnerex.core.data.ReflectionTypeInitializer.Initialize();
            var session = new GameObject("link").AddComponent<solnerex.core.session.SessionProvider>();
            var caps = session.gameObject.AddComponent<cardinal.src.commerce.CurrencyCapProvider>();
            // One frame passes before any message is sent, so the provider has been through a
            // frame when the first caps arrive.
            PlayerLoop.Frame();
            // Wraps the given cap objects in a HydraCurrencyCaps message and dispatches it on the
            // session as an offline message.
            System.Action<string> send = list => session.DispatchOfflineMessage(global::JSON.Deserialize("{\"name\":\"HydraCurrencyCaps\",\"value\":{\"caps\":[" + list + "]}}"), true);
            // Gold gets a hard limit of 1000 and a message threshold of 900; Soul Gems is absent
            // from this message, so its cap reads null.
            send("{\"currency\":" + CurrencyNames.Gold + ",\"hardLimit\":1000,\"messageAt\":900}");
            Assert.Equal(1000, caps.GetCap(CurrencyNames.Gold).Value.HardLimit);
            Assert.Equal(900, caps.GetCap(CurrencyNames.Gold).Value.MessageAt);
            Assert.Null(caps.GetCap(CurrencyNames.SoulGems));

            // This message names only Soul Gems, so afterwards Gold's earlier cap of 1000 is gone
            // and Soul Gems reads a hard limit of 50.
            send("{\"currency\":" + CurrencyNames.SoulGems + ",\"hardLimit\":50,\"messageAt\":40}");
            Assert.Null(caps.GetCap(CurrencyNames.Gold));
            Assert.Equal(50, caps.GetCap(CurrencyNames.SoulGems).Value.HardLimit);
        }

        // A real-money offer gets its price from the store's catalog; the store's purchase command,
        // run in the booted program, reaches the billing service under the spinner, which leaves it
        // unpaid: the purchase error is shown until the player confirms it, the purchase fails, and
        // the history keeps it.
        [Fact]
        public void ARealMoneyPurchaseIsRefusedAsUnpaid()
        {
            PlayerLoop.Reset();
            // Booting the program can replace the localizer, so the current one is kept here and
            // put back in finally.
            var localizer = L.Localizer;
            try
            {
                Program.CreateFirstScene();
                // Runs frames until every boot step's predicate (Item2) reports done, failing if
                // that does not happen within the limit of 600.
                Assert.True(PlayerLoop.RunUntil(() => System.Linq.Enumerable.All(Program.BootSteps, step => step.Item2()), 600));
                var store = new GameObject("store").AddComponent<GooglePlayIAPStoreModel>();
                // Initialize returns an enumerator, so it is started as a coroutine on a bare
                // Runner object, which gives it a MonoBehaviour to run on.
                var init = store.Initialize(new FakeIAPProductProvider());
                new GameObject("runner").AddComponent<Runner>().StartCoroutine(init);
                // Waits, up to a limit of 10, for the catalog to fill from FakeIAPProductProvider;
                // the result is not asserted, and the RMT asserts below depend on it.
                PlayerLoop.RunUntil(() => store.Catalog.Count > 0, 10);

                // Offer with a gold price of 100 whose in-app offer ID matches a product the
                // catalog holds.
                var offer = product("ELCC01IODG01", 100);
                // Attaches the real-money price from the store catalog; the next two asserts show
                // it is present and counts as affordable.
                offer.ConfigureRmtPrice();
                Assert.True(offer.HasRmtPrice);
                Assert.True(offer.GetRMTPrice().CanAfford);

                var purchase = new cardinal.src.store.commands.IAPStorePurchase(store, offer);
                CommandUtil.Execute(purchase);
                global::DialogButtonRender ok = null;
                // Each pass plays frames and takes the first DialogButtonRender that is active in
                // the hierarchy; that button is the one the player must press to confirm the
                // error.
                Assert.True(PlayerLoop.RunUntil(() =>
                {
                    ShellTests.playFrames();
                    ok = System.Linq.Enumerable.FirstOrDefault(Object.FindObjectsOfType<global::DialogButtonRender>(), b => b.gameObject.activeInHierarchy);
                    return ok != null;
                }, 50));
                // While the error dialog is showing, the purchase has not completed.
                Assert.False(purchase.Completed);
                ok.Click();
                Assert.True(PlayerLoop.RunUntil(() => { ShellTests.playFrames(); return purchase.Completed; }, 50));

                // The purchase's final status code must be exactly 2110000.
                Assert.Equal(2110000, purchase.Status().Code);
                string id;
                // The offer's product ID is the key its attempt is recorded under in the store's
                // history, where it must appear as FAILED.
                Assert.True(offer.TryGetProductID(out id));
                Assert.Contains(store.History, p => p.ProductID == id && p.Status == IAPProductStatus.FAILED);
            }
            finally
            {
                // Resets the loop so the booted program's frames do not carry into later tests.
                PlayerLoop.Reset();
                L.Localizer = localizer;
            }
        }

        // The placeholder store that stands when real money is switched off is not available: a
        // purchase through it fails without reaching any billing service.
        [Fact]
        public void ThePlaceholderStoreRefusesEveryPurchase()
        {
            var store = new GameObject("store").AddComponent<PlaceholderIAPStoreModel>();
            var item = new IAPProduct("ELCC01IODG01");
            // Purchase returns an enumerator; draining it with MoveNext runs every step at once,
            // without any frames passing.
            var steps = store.Purchase(item);
            while (steps.MoveNext()) { }

            Assert.False(store.IsStoreAvailable);
            Assert.Equal(IAPProductStatus.FAILED, item.Status);
        }

        // A code is sent over the session and the server's refusal comes back as the failure key.
        [Fact]
        public void ARefusedCodeGivesTheServersReason()
        {
            solnerex.core.data.ReflectionTypeInitializer.Initialize();
            int port;
            // The out parameter gives the port the launched server listens on; disposing the
            // process object does not stop it, so finally kills it.
            using (var server = ServerLinkTests.launchServer(out port))
            {
                try
                {
                    // Connects to the launched server on loopback; the remaining arguments are
                    // passed as shown.
                    var gateway = new solnerex.core.wargServer.connectors.ThrottledGatewayConnector("127.0.0.1", port, false, "test", new System.Collections.Generic.Dictionary<string, string>(), null, null, null);
                    new GameObject("connection").AddComponent<solnerex.core.session.SessionProvider>().Initialize(gateway.Connect());
                    // A code the server does not know, so it must answer with a refusal.
                    var redeem = new cardinal.src.store.commands.RedeemStoreCodeThroughWarg("NOSUCHCODE");
                    CommandUtil.Execute(redeem);

                    // Only completion is awaited here; the failure key below is the outcome that
                    // is checked.
                    ServerLinkTests.waitFor(() => redeem.Completed);
                    Assert.Equal("coderedemption.failcode.coderedemption.unknown", redeem.FailureReason);
                }
                finally
                {
                    // Kill(true) ends the server process together with any processes it started.
                    server.Kill(true);
                }
            }
        }

        // The promo codes asked for before the session is up are fetched once it connects; a code
        // the server pushes later is kept under its type, the lowest code first.
        [Fact]
        public void PromoCodesAreFetchedOnConnectAndAPushedCodeIsKeptByItsType()
        {
            PlayerLoop.Reset();
            Finder.ClearCache();
            solnerex.core.data.ReflectionTypeInitializer.Initialize();
            int port;
            using (var server = ServerLinkTests.launchServer(out port))
            {
                try
                {
                    // A command executor is added after the reset so the load command below has
                    // one to run on.
                    new GameObject("executor").AddComponent<CommandExecutor>();
                    var session = new GameObject("connection").AddComponent<solnerex.core.session.SessionProvider>();
                    var codes = session.gameObject.AddComponent<cardinal.src.crossMarketing.PromoCodesProvider>();
                    // One frame passes before the load is requested, so the provider has run a
                    // frame first.
                    PlayerLoop.Frame();
                    // The load is started while the session is not yet connected; connecting it on
                    // the next lines is what lets the load finish.
                    var load = new LoadAsyncData(codes);
                    CommandUtil.Execute(load);
                    var gateway = new solnerex.core.wargServer.connectors.ThrottledGatewayConnector("127.0.0.1", port, false, "test", new System.Collections.Generic.Dictionary<string, string>(), null, null, null);
                    session.Initialize(gateway.Connect());

                    Assert.True(ServerLinkTests.waitFor(() => load.Completed));
                    // After the fetch, no steam code is held yet.
                    Assert.Null(codes.GetCode("steam"));
                    // B-2 is pushed first and A-1 second, each as an offline message on the
                    // session.
                    foreach (var code in new[] { "B-2", "A-1" })
                        session.DispatchOfflineMessage(new cardinal.src.crossMarketing.messages.incoming.NewPromoCode
                            { Code = new cardinal.src.crossMarketing.data.PromoCode { CodeType = "steam", Code = code } }, true);
                    // Whichever code is stored for the steam type, A-1 is the one read back.
                    Assert.Equal("A-1", codes.GetCode("steam"));
                }
                finally
                {
                    server.Kill(true);
                    PlayerLoop.Reset();
                }
            }
        }

        // The entitlements the main menu asks for once a session: the spinner stands while the
        // server answers, and an answer with nothing new is acknowledged on the landing model.
        [Fact]
        public void EntitlementsAreFetchedUnderTheSpinnerAndAcknowledged()
        {
            solnerex.core.data.ReflectionTypeInitializer.Initialize();
            int port;
            using (var server = ServerLinkTests.launchServer(out port))
            {
                try
                {
                    // Builds the dialog scene; its locator reports whether a dialog is open.
                    var locator = ShellTests.dialogScene();
                    var gateway = new solnerex.core.wargServer.connectors.ThrottledGatewayConnector("127.0.0.1", port, false, "test", new System.Collections.Generic.Dictionary<string, string>(), null, null, null);
                    var link = new GameObject("connection").AddComponent<solnerex.core.session.SessionProvider>();
                    link.gameObject.AddComponent<solnerex.core.account.AccountProvider>();
                    var landing = link.gameObject.AddComponent<cardinal.src.landing.LandingModel>();
                    link.Initialize(gateway.Connect());
                    var show = new cardinal.src.entitlements.ShowEntitlementsAwardedIfNeeded();
                    CommandUtil.Execute(show);

                    // Records whether the dialog was ever open during the wait; |= keeps it true
                    // once it has been seen, even after the dialog closes.
                    bool spun = false;
                    Assert.True(ServerLinkTests.waitFor(() =>
                    {
                        spun |= locator.DialogOpen;
                        ShellTests.playFrames();
                        return show.Completed;
                    }));
                    Assert.True(spun);
                    // The command must leave the landing model marked as having seen the
                    // entitlements and close its dialog.
                    Assert.True(landing.SeenEntitlements);
                    Assert.False(locator.DialogOpen);
                }
                finally
                {
                    server.Kill(true);
                }
            }
        }

        /// <summary>The account's achievements, as the server would have sent them.</summary>
        private sealed class KnownAchievements : VersionedModel, solnerex.core.achievements.IAchievementsSource
        {
            /// <summary>
            /// The achievements, keyed by their ID.
            /// </summary>
            private readonly System.Collections.Generic.Dictionary<solnerex.core.achievements.AchievementID, solnerex.core.achievements.AchievementComponent> all = new System.Collections.Generic.Dictionary<solnerex.core.achievements.AchievementID, solnerex.core.achievements.AchievementComponent>();

            public KnownAchievements(params solnerex.core.achievements.AchievementComponent[] achievements)
            {
                // Dictionary.Add throws on a duplicate ID, so every achievement passed in must
                // have its own ID.
                foreach (var achievement in achievements) all.Add(achievement.AchievementID, achievement);
                // Exposes the dictionary read-only, passing its GetEnumerator as the enumeration
                // source.
                All = new ReadOnlyDictionary<solnerex.core.achievements.AchievementID, solnerex.core.achievements.AchievementComponent>(all, all.GetEnumerator);
            }

            public bool Initialized { get { return true; } }
            public ReadOnlyDictionary<solnerex.core.achievements.AchievementID, solnerex.core.achievements.AchievementComponent> All { get; private set; }
            public void Request() { }
        }

        // A title earned is drawn with the advanced materials only when its achievement is flagged
        // advanced; an ordinary title keeps the basic ones.
        [Fact]
        public void AnAdvancedTitleIsDrawnWithTheAdvancedMaterials()
        {
            // Fresh GUIDs give each test achievement IDs that cannot match any other test's.
            var advancedID = new solnerex.core.achievements.AchievementID(System.Guid.NewGuid());
            var plainID = new solnerex.core.achievements.AchievementID(System.Guid.NewGuid());
            var flags = new MutableAttributes();
            // Only the advanced achievement carries AdvancedTitle = true; the plain one gets empty
            // attributes.
            flags.GetAttribute(HydraAttributes.AdvancedTitle).Value = true;
            // The achievements model goes on the "session" object the constructor built.
            var achievements = GameObject.Find("session").AddComponent<solnerex.core.achievements.Achievements>();
            achievements.SetSource(new KnownAchievements(
                new solnerex.core.achievements.AchievementComponent(advancedID, null, flags),
                new solnerex.core.achievements.AchievementComponent(plainID, null, new MutableAttributes())));

            var scroll = new GameObject("titleScroll");
            var provider = scroll.AddComponent<SubscriptionProvider>();
            var renderer = scroll.AddComponent<Renderer>();
            var materials = scroll.AddComponent<cardinal.src.achievements.TitleMaterials>();
            // Two separate arrays, so Assert.Same can tell which set of materials the renderer was
            // given.
            var basic = new[] { new Material((Shader)null) };
            var advanced = new[] { new Material((Shader)null) };
            // Fills the component's private material fields through reflection, since the test has
            // no scene to fill them.
            typeof(cardinal.src.achievements.TitleMaterials).GetField("basicMaterials", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(materials, basic);
            typeof(cardinal.src.achievements.TitleMaterials).GetField("advancedMaterials", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(materials, advanced);

            provider.Data = new solnerex.core.data.composition.DataComposition(new AchievementTitleData(advancedID));
            // Two frames pass before the renderer is checked, which gives the title data time to
            // reach the renderer.
            PlayerLoop.Frame();
            PlayerLoop.Frame();
            Assert.True(renderer.enabled);
            Assert.Same(advanced, renderer.sharedMaterials);

            // Switching to the plain title needs only one frame to bring back the basic materials.
            provider.Data = new solnerex.core.data.composition.DataComposition(new AchievementTitleData(plainID));
            PlayerLoop.Frame();
            Assert.Same(basic, renderer.sharedMaterials);
        }

        // An earned title chosen in the profile's title list becomes the profile's title.
        [Fact]
        public void AnEarnedTitleChosenInTheProfileBecomesItsTitle()
        {
            var earned = new solnerex.core.achievements.AchievementID(System.Guid.NewGuid());
            var unearned = new solnerex.core.achievements.AchievementID(System.Guid.NewGuid());
            // The two achievements differ only in name and title text; whether a title counts as
            // earned comes from the profile's activation counts below.
            var achievements = GameObject.Find("session").AddComponent<solnerex.core.achievements.Achievements>();
            achievements.SetSource(new KnownAchievements(
                new solnerex.core.achievements.AchievementComponent(earned, new LocalizableText("Earned"), title("a")),
                new solnerex.core.achievements.AchievementComponent(unearned, new LocalizableText("Unearned"), title("b"))));
            // A bare session provider is added on a "connection" object without being initialized.
            new GameObject("connection").AddComponent<solnerex.core.session.SessionProvider>();
            // The locale is set to en_US before the profile screen is built.
            GameObject.Find("session").GetComponent<LocaleProvider>().Initialize(TextLocalization.Locale.en_US);
            // The profile types are fetched by name from the game assembly and wired through
            // reflection.
            var assembly = typeof(cardinal.GameInit).Assembly;

            // The title item prefab, as the profile scene holds it.
            var prefabs = new GameObject("prefabs");
            // The prefab's parent is inactive, so the item template itself never runs as a live
            // list item; only the copies the list makes do.
            prefabs.SetActive(false);
            var item = new GameObject("item");
            item.transform.SetParent(prefabs.transform);
            item.AddComponent<Animator>();
            // The title item renderer is added by type name to the item object, and its private
            // fields are then pointed at child parts made by part.
            var prefab = item.AddComponent(assembly.GetType("cardinal.src.profile.rendering.TitleItemRenderer"));
            foreach (var field in new[] { "Name", "AchievedText", "UnachievedText", "UnachievedProgress" })
                set(prefab, field, part<UnityEngine.UI.Text>(item, field));
            set(prefab, "toggle", part<UnityEngine.UI.Toggle>(item, "toggle"));
            set(prefab, "progressBarFill", part<UnityEngine.UI.Image>(item, "fill"));
            // These fields take GameObjects, so each part is created as a Transform and its
            // gameObject is stored.
            foreach (var field in new[] { "progressBarRoot", "commonBacker", "rareBacker", "epicBacker" })
                set(prefab, field, part<Transform>(item, field).gameObject);

            // The profile screen: its provider holds the profile and the title shown, the list below it.
            var screen = new GameObject("profile");
            // The controller reads the profile data through this provider, stored in its private
            // quests field.
            var quests = screen.AddComponent<SubscriptionProvider>();
            set(screen.AddComponent(assembly.GetType("cardinal.src.profile.ProfileController")), "quests", quests);
            var list = new GameObject("titles");
            list.transform.SetParent(screen.transform);
            set(list.AddComponent(assembly.GetType("cardinal.src.profile.rendering.TitlesRenderer")), "titleItemPrefab", prefab);
            // No title is shown at first; the test checks this object after the toggle is
            // switched.
            var shown = new cardinal.src.profile.VersionedTitleData(null);
            // Two titles: earned with one activation and unearned with none; title() sets one
            // activation as needed, so only the first reaches its count.
            quests.Data = new solnerex.core.data.composition.DataComposition(new cardinal.src.profile.data.ProfileData(new cardinal.src.profile.Profile
                { Titles = new[] { new cardinal.src.profile.Title { ID = earned, Activations = 1 }, new cardinal.src.profile.Title { ID = unearned, Activations = 0 } } }), shown);
            // Two frames let the screen build its list of title items.
            PlayerLoop.Frame();
            PlayerLoop.Frame();

            // Only copies of the prefab lie under the list, since the prefab itself sits under the
            // inactive prefabs object, so there should be exactly one item per title: 2.
            var items = System.Array.FindAll(list.GetComponentsInChildren<MonoBehaviour>(), b => b.GetType() == prefab.GetType());
            Assert.Equal(2, items.Length);
            // Picks the item whose AchievementID property, read through reflection, equals the
            // earned title's ID.
            var chosen = System.Array.Find(items, i => earned.Equals(prefab.GetType().GetProperty("AchievementID").GetValue(i)));
            // Switching its toggle on is the player's choice, and the shown title's Id must then
            // be the earned ID.
            chosen.GetComponentInChildren<UnityEngine.UI.Toggle>().isOn = true;
            Assert.Equal(earned, shown.Id);
        }

        /// <summary>
        /// Attributes for an achievement's title: the given name as the associated title and
        /// description, and one activation needed.
        /// </summary>
        private static MutableAttributes title(string name)
        {
            var attributes = new MutableAttributes();
            attributes.GetAttribute(HydraAttributes.AssociatedTitle).Value = new LocalizableText(name);
            attributes.GetAttribute(HydraAttributes.ActivationsNeeded).Value = 1;
            attributes.GetAttribute(HydraAttributes.Description).Value = new LocalizableText(name);
            return attributes;
        }

        /// <summary>
        /// Makes a child named after the part and returns its component of type T.
        /// </summary>
        private static T part<T>(GameObject parent, string name) where T : Component
        {
            var go = new GameObject(name);
            // With worldPositionStays false, the child keeps its local transform under the parent.
            go.transform.SetParent(parent.transform, false);
            // Every GameObject already has a Transform, so for Transform the existing one is
            // returned; other types are added.
            return go.GetComponent<T>() ?? go.AddComponent<T>();
        }

        // A chest of rewards becomes one reward of its container: gold adds up, and the flavor of
        // the last reward read is the one shown.
        [Fact]
        public void AChestOfGoldIsShownAsOneRewardWithTheSum()
        {
            // The gold currency key, used for both rewards in the chest.
            int goldKey = HydraAttributes.GoldCurrency.Key;
            // A HighBook chest holding two gold rewards: 50 with flavor "plain", then 25 with
            // flavor "shiny"; the third constructor argument is false for one and true for the
            // other.
            var chest = new hydra.adventure.ChestReward
            {
                ChestType = "HighBook",
                Rewards = new solnerex.core.products.RewardDefinition[]
                {
                    new hydra.products.HydraCurrencyReward(50, goldKey, false) { Flavor = "plain" },
                    new hydra.products.HydraCurrencyReward(25, goldKey, true) { Flavor = "shiny" }
                }
            };

            // The chest is turned into a single reward component.
            var reward = cardinal.src.rewards.data.RewardComponent.Create(chest);

            Assert.Equal(cardinal.src.rewards.data.RewardContainers.HighBook, reward.Container);
            Assert.Equal(cardinal.src.rewards.data.InternalRewardType.Type.Gold, reward.ContentType);
            // The amounts add up: 50 + 25 = 75.
            Assert.Equal(75, reward.GetOne<cardinal.src.rewards.data.AmountEarned>().Value);
            // The shiny flavor belongs to the second and last reward in the list, and it is the
            // one the reward shows.
            Assert.Equal("shiny", reward.ContentFlavor);
        }

        // A container's drop variant reaches its animators, a hidden one that has not yet woken
        // as well once it is shown.
        [Fact]
        public void AContainersDropVariantReachesAnAnimatorShownLater()
        {
            // The drop container, with one child that starts inactive and holds the animators.
            var container = new GameObject("container").AddComponent<RandomDrop>();
            var hidden = new GameObject("drop");
            hidden.SetActive(false);
            hidden.transform.SetParent(container.transform, false);
            hidden.AddComponent<Animator>();
            hidden.AddComponent<RewardContainerAnimator>();
            var animator = hidden.AddComponent<RandomDropAnimator>();

            // The variant is set while the child is still inactive and its components have not
            // woken.
            container.SetDropInt(2);
            // The child is shown after the variant was set, and one frame passes before the check.
            hidden.SetActive(true);
            PlayerLoop.Frame();

            Assert.Equal(2, animator.DropInt);
        }

        // A single card's price tier follows its rarity and whether it is premium; a card without
        // a rarity has none.
        [Fact]
        public void ACardsPriceTierFollowsRarityAndPremium()
        {
            // DeckEditorTests.Source exposes its archetypes through the all dictionary, which the
            // card factory below fills.
            var source = new DeckEditorTests.Source();
            // The archetypes model goes on the "session" object and reads from that source.
            var archetypes = GameObject.Find("session").AddComponent<solnerex.core.archetypes.Archetypes>();
            archetypes.SetSource(source);
            // Makes a card archetype with the given rarity and premium flag, registers it in the
            // source and returns its ID.
            System.Func<Rarities?, bool?, solnerex.core.archetypes.ArchetypeID> card = (rarity, premium) =>
            {
                var attributes = new MutableAttributes();
                // read is the same attributes object, seen as ReadOnlyAttributes, for the rarity
                // and premium data components.
                ReadOnlyAttributes read = attributes;
                attributes.GetAttribute(HydraAttributes.HydraRarity).Value = rarity;
                attributes.GetAttribute(HydraAttributes.IsPremium).Value = premium;
                var archetype = new solnerex.core.archetypes.ArchetypeComponent(new solnerex.core.archetypes.ArchetypeID(System.Guid.NewGuid()), attributes);
                // Groups the archetype with rarity and premium data read from the same attributes;
                // the composition itself is not kept, only the archetype is stored in the source.
                new solnerex.core.data.composition.DataComposition(new solnerex.core.data.composition.DataComponent[] { archetype, new HydraRarityData(read), new PremiumCardData(read) });
                source.all.Add(archetype.ArchetypeID, archetype);
                return archetype.ArchetypeID;
            };
            // The lookup gets card data through the archetypes model.
            var lookup = new cardinal.src.commerce.SinglesPricepointLookup(archetypes);

            // A premium Rare card maps to "Value7" and a non-premium Common card to "Value1"; a
            // card with no rarity gets null.
            Assert.Equal("Value7", lookup.GetPricepoint(card(Rarities.Rare, true)));
            Assert.Equal("Value1", lookup.GetPricepoint(card(Rarities.Common, false)));
            Assert.Null(lookup.GetPricepoint(card(null, false)));
        }

        /// <summary>Singles prices as the server would send them: 100 a copy to buy, the first
        /// copy sold brings 30 and each further one 20.</summary>
        private sealed class Prices : VersionedModel, solnerex.core.commerce.singles.ISinglesSource
        {
            public bool Initialized { get { return true; } }
            public void Request() { }
            public System.Collections.Generic.IEnumerable<solnerex.core.commerce.singles.PriceInfo> GetBuyPrices(solnerex.core.archetypes.ArchetypeID id, uint count)
            {
                // One entry for the whole buy: 100 a copy, so count 2 costs 200.
                yield return new solnerex.core.commerce.singles.PriceInfo { ArchetypeID = id, Quantity = count, Cost = 100 * (int)count };
            }
            public System.Collections.Generic.IEnumerable<solnerex.core.commerce.singles.PriceInfo> GetSellPrices(solnerex.core.archetypes.ArchetypeID id, uint count)
            {
                // The first copy sold brings 30, and any further copies come in one more entry at
                // 20 each: count 2 gives 30 + 20 = 50, count 1 gives only 30.
                yield return new solnerex.core.commerce.singles.PriceInfo { ArchetypeID = id, Quantity = 1, Cost = 30 };
                if (count > 1) yield return new solnerex.core.commerce.singles.PriceInfo { ArchetypeID = id, Quantity = count - 1, Cost = 20 * ((int)count - 1) };
            }
            /// <summary>
            /// The default buy price of 100 and sell price of 20 match the per-copy rates above.
            /// </summary>
            public int GetDefaultBuyPrice(solnerex.core.archetypes.ArchetypeID id) { return 100; }
            public int GetDefaultSellPrice(solnerex.core.archetypes.ArchetypeID id) { return 20; }
        }

        /// <summary>A session logged in as a new guest on a fresh server stand-in, with the collection it pushes.</summary>
        private static solnerex.core.collection.Collection guestWithCollection(System.Diagnostics.Process server, int port)
        {
            solnerex.core.data.ReflectionTypeInitializer.Initialize();
            var gateway = new solnerex.core.wargServer.connectors.ThrottledGatewayConnector("127.0.0.1", port, false, "test", new System.Collections.Generic.Dictionary<string, string>(), null, null, null);
            // Connects to the launched server through the login Connect command and waits for it
            // to finish.
            var connect = new cardinal.src.login.commands.Connect(gateway);
            CommandUtil.Execute(connect);
            Assert.True(ServerLinkTests.waitFor(() => connect.Completed));
            // Creates an anonymous account on that session for the device ID "device-store".
            var guest = new cardinal.narthex.commands.CreateAnonymousAccount(connect.Session, "device-store");
            CommandUtil.Execute(guest);
            Assert.True(ServerLinkTests.waitFor(() => guest.Completed));
            // A new session provider is started on the connected session, and the collection reads
            // the account's cards through it.
            var link = new GameObject("link").AddComponent<solnerex.core.session.SessionProvider>();
            link.Initialize(connect.Session);
            var collection = link.gameObject.AddComponent<solnerex.core.collection.Collection>();
            collection.SetSource(new solnerex.core.collection.WargCollectionSource(link));
            return collection;
        }

        // Crafting and selling a card: the pending deal is priced from the singles prices (a sale
        // undone costs what it brought), and the server adds the crafted copies and takes the sold one.
        [Fact]
        public void ACardIsCraftedAndOneSoldAtThePricesComputed()
        {
            int port;
            using (var server = ServerLinkTests.launchServer(out port))
            {
                try
                {
                    var collection = guestWithCollection(server, port);
                    // The singles provider goes on the "session" object and takes its prices from
                    // the Prices class above.
                    var prices = GameObject.Find("session").AddComponent<solnerex.core.commerce.singles.SinglesProvider>();
                    prices.SetSource(new Prices());
                    // A fresh archetype ID that the new guest does not own yet.
                    var card = new solnerex.core.archetypes.ArchetypeID(System.Guid.NewGuid());

                    var craft = new solnerex.core.commerce.commands.SingleTransactionModel(card, prices);
                    // Adding two copies: CurrencyToAdd is -200 because 2 × 100 is spent, and the
                    // next copy would cost 100.
                    craft.CountToAdd = 2;
                    Assert.Equal(-200, craft.CurrencyToAdd);
                    Assert.Equal(100, craft.NextBuyPrice);
                    // The itemized deal is sent as a purchase paid in "OreCurrency".
                    var purchase = new solnerex.core.commerce.commands.PurchaseArchetypesTransaction(craft.Itemized, "OreCurrency");
                    CommandUtil.Execute(purchase);
                    // The wait lasts until the command completes and the collection shows the two
                    // new copies.
                    Assert.True(ServerLinkTests.waitFor(() => purchase.Completed && collection.GetTotalCount(card) == 2));
                    Assert.True(purchase.Success);

                    // A second model for the same card, now that two copies are owned.
                    var trap = new solnerex.core.commerce.commands.SingleTransactionModel(card, prices);
                    // Removing two copies brings 30 + 20 = 50; the next buy price reads 20 here.
                    trap.CountToAdd = -2;
                    Assert.Equal(50, trap.CurrencyToAdd);
                    Assert.Equal(20, trap.NextBuyPrice);
                    // Removing only one copy brings 30, the price of the first copy sold, and that
                    // is the deal sent.
                    trap.CountToAdd = -1;
                    Assert.Equal(30, trap.CurrencyToAdd);
                    var sale = new solnerex.core.commerce.commands.SellArchetypesTransaction(trap.Itemized, "OreCurrency");
                    CommandUtil.Execute(sale);
                    // After the sale the collection must show one copy left.
                    Assert.True(ServerLinkTests.waitFor(() => sale.Completed && collection.GetTotalCount(card) == 1));
                    Assert.True(sale.Success);

                    // A card not owned can't be sold: the refusal is the sale's failure status.
                    var refused = new solnerex.core.commerce.commands.SellArchetypesTransaction(new solnerex.core.commerce.singles.PriceInfo { ArchetypeID = card, Quantity = 2, Cost = 50 }, "OreCurrency");
                    CommandUtil.Execute(refused);
                    Assert.True(ServerLinkTests.waitFor(() => refused.Completed));
                    Assert.Equal(CommerceErrorCodes.PRODUCT_SALE_FAILED, refused.Status().Code);
                    // The refused sale leaves the one owned copy where it was.
                    Assert.Equal(1, collection.GetTotalCount(card));
                }
                finally
                {
                    server.Kill(true);
                }
            }
        }

        // A product bought with gold and opened at once: the command ends in success when the
        // server's opened reply comes back.
        [Fact]
        public void AProductBoughtAndOpenedAtOnceSucceeds()
        {
            int port;
            using (var server = ServerLinkTests.launchServer(out port))
            {
                try
                {
                    // Only the logged-in session is needed here; the returned collection is not
                    // used.
                    guestWithCollection(server, port);
                    // Buys with the gold key and opens at once a product named by a fresh
                    // archetype ID.
                    var open = new PurchaseAndOpenProductsCommand(HydraAttributes.GoldCurrency.Key, new solnerex.core.archetypes.ArchetypeID(System.Guid.NewGuid()));
                    CommandUtil.Execute(open);
                    Assert.True(ServerLinkTests.waitFor(() => open.Completed));
                    Assert.True(open.Success);
                }
                finally
                {
                    server.Kill(true);
                }
            }
        }

        // A pack bought with gold and opened: the server takes it from the collection and the
        // opening succeeds with what it held (the stand-in knows no pack's contents).
        [Fact]
        public void APackBoughtWithGoldIsOpenedAndLeavesTheCollection()
        {
            int port;
            using (var server = ServerLinkTests.launchServer(out port))
            {
                try
                {
                    // Builds the dialog scene before the session is made.
                    ShellTests.dialogScene();
                    var collection = guestWithCollection(server, port);
                    // An archetypes model is added beside the collection.
                    collection.gameObject.AddComponent<solnerex.core.archetypes.Archetypes>();
                    var pack = new solnerex.core.archetypes.ArchetypeID(System.Guid.NewGuid());
                    // Buys one copy of the pack with gold.
                    var buy = new solnerex.core.commerce.commands.PurchaseArchetypesTransaction(HydraAttributes.GoldCurrency.Key, new[] { pack });
                    CommandUtil.Execute(buy);
                    // The pack must reach the collection before it is opened.
                    Assert.True(ServerLinkTests.waitFor(() => buy.Completed && collection.GetTotalCount(pack) == 1));

                    // The open command writes what the pack held into this list.
                    var contents = new System.Collections.Generic.List<solnerex.core.data.composition.DataComposition>();
                    var open = new hydra.commerce.commands.OpenProductCommand(pack, contents);
                    CommandUtil.Execute(open);
                    // Opening takes the pack out of the collection, so the wait lasts until its
                    // count is back to 0.
                    Assert.True(ServerLinkTests.waitFor(() => open.Completed && collection.GetTotalCount(pack) == 0));
                    Assert.True(open.Success);
                    // Nothing was inside, so the list stays empty while the open still succeeds.
                    Assert.Empty(contents);
                }
                finally
                {
                    server.Kill(true);
                }
            }
        }

        /// <summary>
        /// A bare component that gives coroutines a MonoBehaviour to run on.
        /// </summary>
        private sealed class Runner : MonoBehaviour {}

        /// <summary>The country the player's store prices are for, as the lookup would find it.</summary>
        private sealed class Country : cardinal.src.commerce.CountryCodeProvider
        {
            /// <summary>
            /// The country code is always "US".
            /// </summary>
            protected override string countryCode { get { return "US"; } }
            /// <summary>
            /// request does nothing and Status returns no error, so the code is available at once.
            /// </summary>
            protected override void request() { }
            public override ErrorInfo Status() { return null; }
        }

        // The store's pack list: once the server has named the available products, the packs for
        // sale are listed by their sort order, those without one last; an offer not for sale is left out.
        [Fact]
        public void TheStoreListsItsPacksInSortOrder()
        {
            solnerex.core.data.ReflectionTypeInitializer.Initialize();
            // The archetypes source the pack factory below fills.
            var archetypes = new DeckEditorTests.Source();
            var link = new GameObject("link").AddComponent<solnerex.core.session.SessionProvider>();
            link.gameObject.AddComponent<solnerex.core.archetypes.Archetypes>().SetSource(archetypes);
            var collection = link.gameObject.AddComponent<solnerex.core.collection.Collection>();
            collection.SetSource(new solnerex.core.collection.WargCollectionSource(link));
            link.gameObject.AddComponent<solnerex.core.account.AccountProvider>();
            // The error queue, account provider and country provider go on the same object as the
            // products provider.
            link.gameObject.AddComponent<cardinal.src.errorHandling.ErrorQueue>();
            link.gameObject.AddComponent<Country>();
            var store = link.gameObject.AddComponent<cardinal.data.ProductsProvider>();
            // Makes a pack archetype with the given sort order and for-sale flag and a gold price
            // of 100, registers it in the source and returns its ID.
            System.Func<int?, bool, solnerex.core.archetypes.ArchetypeID> pack = (order, forSale) =>
            {
                var attributes = new MutableAttributes();
                attributes.GetAttribute(HydraAttributes.ProductSortOrder).Value = order;
                attributes.GetAttribute(HydraAttributes.Purchaseable).Value = forSale;
                attributes.GetAttribute(HydraAttributes.Price).Value = new IAttribute<int?>[] { new MutableAttribute<int?>(CurrencyNames.Gold) { Value = 100 } };
                var archetype = new solnerex.core.archetypes.ArchetypeComponent(new solnerex.core.archetypes.ArchetypeID(System.Guid.NewGuid()), attributes);
                var offer = new HydraProductData(new MutableAttribute<ProductTypes?>(0) { Value = ProductTypes.Packs }, null, 1, attributes);
                // The composition ties the archetype, its sort order data and its offer together;
                // only the archetype is kept, through the source.
                new solnerex.core.data.composition.DataComposition(archetype, new cardinal.data.SortOrderData(attributes), offer);
                archetypes.all.Add(archetype.ArchetypeID, archetype);
                return archetype.ArchetypeID;
            };
            // Packs are made in an order that differs from the expected listing, so the check
            // below shows the sorting; the withdrawn pack has the lowest sort order of all, 0.
            var last = pack(null, true);
            var second = pack(2, true);
            var first = pack(1, true);
            var withdrawn = pack(0, false);
            // One frame passes before the store is asked for its products.
            PlayerLoop.Frame();

            store.Request();
            // The collection's count message alone is not enough: the store stays uninitialized
            // for the whole limit of 10.
            link.DispatchOfflineMessage(global::JSON.Deserialize("{\"name\":\"CollectionCountFound\",\"value\":{\"collectionCountList\":[]}}"), true);
            Assert.False(PlayerLoop.RunUntil(() => store.Initialized, 10));
            // The server names all four packs as available, the withdrawn one included.
            link.DispatchOfflineMessage(global::JSON.Deserialize("{\"name\":\"AvailableProducts\",\"value\":{\"availableProducts\":[\"" + first + "\",\"" + second + "\",\"" + last + "\",\"" + withdrawn + "\"]}}"), true);
            Assert.True(PlayerLoop.RunUntil(() => store.Initialized, 10));

            // Sort order 1, then 2, then the pack with none; the withdrawn pack is left out even
            // though its order of 0 is the lowest.
            Assert.Equal(new[] { first, second, last }, System.Linq.Enumerable.Select(store.PackProducts, offer => offer.ArchetypeID));
        }

        /// <summary>A reward layout of one row of three, as the rewards scene lays out a page.</summary>
        private static GroupOfGroups rewardLayout(Transform parent)
        {
            // The layout object holds the vertical primary group, and its child row holds the
            // horizontal secondary group.
            var go = new GameObject("layout");
            go.transform.SetParent(parent, false);
            var layout = go.AddComponent<GroupOfGroups>();
            var row = new GameObject("row").AddComponent<UnityEngine.UI.HorizontalLayoutGroup>();
            row.transform.SetParent(go.transform, false);
            set(layout, "primaryGroup", go.AddComponent<UnityEngine.UI.VerticalLayoutGroup>());
            set(layout, "secondaryGroups", new System.Collections.Generic.List<UnityEngine.UI.HorizontalOrVerticalLayoutGroup> { row });
            return layout;
        }

        private static void set(object target, string field, object value)
        {
            // Only non-public instance fields of the target's runtime type are looked up; a name
            // that does not match one gives GetField null, and SetValue then throws.
            target.GetType().GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(target, value);
        }

        // The rewards screen: the scene changes to Rewards, the controller the scene holds plays the
        // rewards, and the screen ends only when the player presses its done button.
        [Fact]
        public void TheRewardsScreenEndsWhenItsDoneButtonIsPressed()
        {
            // The executor's object is the "session" object the constructor built; the screen's
            // services go on it.
            var main = Finder.FindOrThrow<CommandExecutor>().gameObject;
            // Kept across the scene change so the executor and the services added to it survive
            // the switch to the Rewards scene.
            Object.DontDestroyOnLoad(main);
            main.AddComponent<CommandQueue>();
            main.AddComponent<AudioController>();
            main.AddComponent<cardinal.SceneChangeModel>();
            main.AddComponent<SceneTransitionProvider>();
            main.AddComponent<SceneChangeEndorser>();
            var spinner = main.AddComponent<zen.src.menus.ZenSpinner>();
            // The spinner uses one animator as both its blocking and its non-blocking animator.
            spinner.Animator = main.AddComponent<Animator>();
            spinner.NonBlockingAnimator = spinner.Animator;
            main.AddComponent<solnerex.core.session.SessionProvider>();

            UnityEngine.UI.Button done = null;
            solnerex.core.ui.ugui.button.ButtonSkinText label = null;
            // Runs on every scene load while it is subscribed: it builds the rewards screen
            // inactive, wires its private fields, then activates it so the components start with
            // their fields set.
            UnityEngine.Events.UnityAction<UnityEngine.SceneManagement.Scene, UnityEngine.SceneManagement.LoadSceneMode> buildScene = (scene, mode) =>
            {
                var screen = new GameObject("RewardsScreen");
                screen.SetActive(false);
                var controller = screen.AddComponent<RewardController>();
                var list = screen.AddComponent<Rewards3DList>();
                set(list, "rewardLayout3D", rewardLayout(screen.transform));
                set(list, "rewardLayoutUI", rewardLayout(screen.transform));
                done = new GameObject("done").AddComponent<UnityEngine.UI.Button>();
                label = done.gameObject.AddComponent<solnerex.core.ui.ugui.button.ButtonSkinText>();
                set(controller, "list", list);
                set(controller, "factory", screen.AddComponent<RewardFactory>());
                set(controller, "stinger", screen.AddComponent<RewardStingerView>());
                set(controller, "button", done);
                set(controller, "buttonLabel", label);
                screen.SetActive(true);
            };
            // Subscribed only for this test and removed in finally, so later scene loads do not
            // build another rewards screen.
            UnityEngine.SceneManagement.SceneManager.sceneLoaded += buildScene;
            try
            {
                // An empty list of reward batches, so nothing is played before the done button
                // comes up.
                var show = new DisplayRewards(new RewardsModel(new System.Collections.Generic.List<RewardBatch>()));
                show.Execute();
                // Waits, up to a limit of 200, for the scene change and the done button to show.
                Assert.True(PlayerLoop.RunUntil(() => done != null && done.gameObject.activeSelf, 200));
                // The button's label is the localized text for "rewards.buttons.done".
                Assert.Equal((string)new LocalizedString("rewards.buttons.done"), label.Text);
                // One more frame passes and the screen has still not ended, since it waits for the
                // button.
                PlayerLoop.Frame();
                Assert.False(show.Completed);

                // Invoking onClick is the player pressing done; the screen must then end and hide
                // the button.
                done.onClick.Invoke();
                Assert.True(PlayerLoop.RunUntil(() => show.Completed, 20));
                Assert.False(done.gameObject.activeSelf);
            }
            finally
            {
                UnityEngine.SceneManagement.SceneManager.sceneLoaded -= buildScene;
            }
        }

        // The wallet GameInit hands its source: empty before login, loaded once the account comes
        // from the server stand-in, each currency read from the account's attributes (none held),
        // and changed when the server updates the account's currency.
        [Fact]
        public void TheWalletLoadsWithTheAccountFromTheServer()
        {
            int port;
            using (var server = ServerLinkTests.launchServer(out port))
            {
                // Resets the loop, and keeps the current localizer to put back in finally, before
                // booting the program.
                PlayerLoop.Reset();
                var localizer = L.Localizer;
                try
                {
                    Program.CreateFirstScene();
                    // Runs frames until every boot step's predicate reports done, within a limit
                    // of 600.
                    Assert.True(PlayerLoop.RunUntil(() => System.Linq.Enumerable.All(Program.BootSteps, step => step.Item2()), 600));
                    var wallet = WalletProvider.Find();
                    // Before login the wallet reports itself not loaded.
                    Assert.False(wallet.Initialized);

                    var gateway = new solnerex.core.wargServer.connectors.ThrottledGatewayConnector("127.0.0.1", port, false, "test", new System.Collections.Generic.Dictionary<string, string>(), null, null, null);
                    var connect = new cardinal.src.login.commands.Connect(gateway);
                    CommandUtil.Execute(connect);
                    Assert.True(ServerLinkTests.waitFor(() => connect.Completed));
                    var guest = new cardinal.narthex.commands.CreateAnonymousAccount(connect.Session, "device-wallet");
                    CommandUtil.Execute(guest);
                    Assert.True(ServerLinkTests.waitFor(() => guest.Completed));
                    // The booted program's session provider is started on the guest's connected
                    // session.
                    Finder.FindOrThrow<solnerex.core.session.SessionProvider>().Initialize(connect.Session);

                    // Loading the wallet waits for the account from the server.
                    var load = new LoadAsyncData(wallet);
                    CommandUtil.Execute(load);
                    Assert.True(ServerLinkTests.waitFor(() => load.Completed));
                    var gold = wallet.Get(HydraAttributes.GoldCurrency.Key);
                    // A new guest holds no gold, so the value read is 0.
                    Assert.Equal(0, gold.GetValue());

                    // An update that sets gold to 250 for this account.
                    var update = new MutableAttributes();
                    update.GetAttribute(HydraAttributes.GoldCurrency).Value = 250;
                    var account = Finder.FindOrThrow<solnerex.core.account.AccountProvider>().Account;
                    // The version before the update, to show that the wallet marks itself changed.
                    ulong version = wallet.Version;
                    // The update arrives as an offline message on the session, after which gold
                    // reads 250 and the wallet's version differs from the one saved.
                    Finder.FindOrThrow<solnerex.core.session.SessionProvider>().DispatchOfflineMessage(
                        new solnerex.core.account.messages.incoming.AccountPropertiesUpdated { AccountID = account.AccountID, Attributes = update }, true);
                    Assert.Equal(250, gold.GetValue());
                    Assert.NotEqual(version, wallet.Version);
                }
                finally
                {
                    // Resets the loop and puts back the localizer before the server is killed.
                    PlayerLoop.Reset();
                    L.Localizer = localizer;
                    server.Kill(true);
                }
            }
        }
    }
}
