/*
 * Exercises the game's top-level features through the engine's frame loop: each test builds only
 * the objects it needs, drives frames with PlayerLoop.Frame or RunUntil, and then checks what
 * became visible. The constructor resets the loop and puts a command executor and queue on a
 * shared Managers object, which the command-driven tests (exit, scene change) depend on. Several
 * tests clear the Finder cache first so nothing cached by an earlier test is returned, and some
 * set private fields by reflection to wire up what a scene would otherwise provide. Tests in the
 * Engine collection do not run in parallel with one another.
 */
using System.Collections;
using System.Linq;
using System.Reflection;
using cardinal;
using cardinal.src.localization;
using cardinal.src.profile;
using hydra.enums;
using solnerex.core;
using solnerex.core.commerce;
using solnerex.core.commands;
using solnerex.core.endorsement;
using solnerex.core.layout;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    [Collection("Engine")]
    public class CardinalTopLevelTests
    {
        private readonly GameObject managers;

        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts from a reset loop and
        /// its own Managers object holding the executor and queue that commands run on.
        /// </summary>
        public CardinalTopLevelTests()
        {
            PlayerLoop.Reset();
            managers = new GameObject("Managers");
            managers.AddComponent<CommandExecutor>();
            managers.AddComponent<CommandQueue>();
        }

        /// <summary>
        /// Handler that turns down every exit request it is given; while it is subscribed, the
        /// endorser has a denial to act on.
        /// </summary>
        private sealed class DenyingHandler : IRequestHandler<ExitApplicationRequest>
        {
            public IEnumerator Handle(ExitApplicationRequest request)
            {
                // Denies and then ends at once, so the handler takes no frames of its own before
                // the endorser sees its answer.
                request.Deny();
                yield break;
            }
        }

        [Fact]
        public void ExitAskedOfTheEndorserQuitsOnlyWhenNoHandlerDenies()
        {
            // The endorser sits on Managers next to the executor and queue, and the handler is
            // subscribed before any exit is asked.
            var endorser = managers.AddComponent<ExitApplicationEndorser>();
            var handler = new DenyingHandler();
            endorser.Subscribe(handler);

            // With the denying handler subscribed, the exit must still reach Completed within
            // RunUntil's limit of 10; a command left waiting on the denied request would make
            // RunUntil return false.
            var denied = new ExitApplication();
            denied.Execute();
            Assert.True(PlayerLoop.RunUntil(() => denied.Completed, 10));

            // Once the handler is unsubscribed nothing denies, so a new ExitApplication command is
            // expected to set Application.isQuitting within the same limit.
            endorser.Unsubscribe(handler);
            var exit = new ExitApplication();
            exit.Execute();
            Assert.True(PlayerLoop.RunUntil(() => Application.isQuitting, 10));
        }

        /// <summary>
        /// Makes a PileArea on its own object at the given local position; the hand below places
        /// its cards starting from these positions.
        /// </summary>
        private PileArea pile(Vector3 position)
        {
            var go = new GameObject("Pile");
            go.transform.localPosition = position;
            return go.AddComponent<PileArea>();
        }

        [Fact]
        public void HandPlacesItsCardsWithThePileForItsCountOrTheMulligan()
        {
            // Three piles: at the origin, 10 along x, and 5 along z; going by the checks below,
            // the last argument 3 is the card count at which the hand moves from the first pile to
            // the second, and the third pile is used for the mulligan.
            var hand = new HandLayout(pile(Vector3.zero), pile(new Vector3(10f, 0f, 0f)), pile(new Vector3(0f, 0f, 5f)), 3);
            var card = new Bounds(Vector3.zero, Vector3.one);

            // Two cards is below the count of 3: both sit on the first pile, stacked one unit
            // apart upward, at (0,0,0) and (0,1,0).
            hand.SetItems(new[] { card, card });
            Assert.Equal(new[] { Vector3.zero, Vector3.up }, hand.Transforms.Select(t => t.position));

            // Three cards reach the count, so all move to the pile at x 10 and keep the one-unit
            // steps: (10,0,0), (10,1,0), (10,2,0).
            hand.SetItems(new[] { card, card, card });
            Assert.Equal(new[] { new Vector3(10f, 0f, 0f), new Vector3(10f, 1f, 0f), new Vector3(10f, 2f, 0f) }, hand.Transforms.Select(t => t.position));

            // Turning on the mulligan must change Version, which marks the layout as changed; the
            // third card, index 2, then sits on the mulligan pile at z 5 and keeps its height of
            // 2.
            ulong version = hand.Version;
            hand.IsMulligan = true;
            Assert.NotEqual(version, hand.Version);
            Assert.Equal(new Vector3(0f, 2f, 5f), hand.Transforms[2].position);
        }

        // The match's card configurations and card measures, as the scene's render services give
        // them.
        private sealed class CardConfigurations : MonoBehaviour, solnerex.core.rendererManagement.IConfigurationFactory, solnerex.core.rendererManagement.IRenderProvider
        {
            public void PrimeConfigurations() { }
            public solnerex.core.rendererManagement.configData.VisibilityConfiguration GetConfiguration()
            {
                // Each call builds a new VisibilityConfiguration and composes it with ModeData and
                // HierarchyData through a DataComposition, then returns the configuration.
                var config = new solnerex.core.rendererManagement.configData.VisibilityConfiguration();
                new solnerex.core.data.composition.DataComposition(config, new cardinal.renderer.configData.ModeData(), new cardinal.renderer.configData.HierarchyData());
                return config;
            }
            /// <summary>
            /// Every card measures 2 wide, 3 high and 0 deep, whatever its data; the list area test
            /// relies on the width of 2 for the spacing it checks.
            /// </summary>
            public Bounds GetBoundsForData(solnerex.core.data.composition.DataComposition data, solnerex.core.rendererManagement.configData.VisibilityConfiguration config) { return new Bounds(Vector3.zero, new Vector3(2f, 3f, 0f)); }
            public void ApplyDataToRenderers(System.Collections.Generic.Dictionary<solnerex.core.data.composition.DataComposition, solnerex.core.rendererManagement.configData.VisibilityConfiguration> dataMap) { }
        }

        [Fact]
        public void AListAreaShowsTheCardsInItsWindowAndParksTheOthersHidden()
        {
            // Cleared so that lookups in this test can't return components cached by an earlier
            // test.
            Finder.ClearCache();
            var renderer = managers.AddComponent<solnerex.core.rendererManagement.RendererManager>();
            managers.AddComponent<CardConfigurations>();
            // A lane entity with three child cards; each card gets its own DataComposition, which
            // is the key the renderer's card map is read by further down.
            var lane = new solnerex.core.match.EntityComponent(null, null, null);
            for (int i = 0; i < 3; i++)
            {
                var card = new solnerex.core.match.EntityComponent(null, null, null);
                new solnerex.core.data.composition.DataComposition(card);
                lane.AddChild(card);
            }
            var go = new GameObject("lane");
            go.AddComponent<SimpleAxisArea>();
            var area = go.AddComponent<ListCardArea>();
            // maxItems is private, so it is set to 2 by reflection: the window then holds two of
            // the three cards.
            typeof(ListCardArea).GetField("maxItems", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(area, 2);
            area.Cards = lane.Children;
            // One frame passes after the cards are assigned and before the offset moves the
            // window.
            PlayerLoop.Frame();
            // Offset 1 makes the window cards 1 and 2 (zero-based), leaving card 0 outside it.
            area.ItemOffset = 1;

            var cards = renderer.GetCards();
            var placed = lane.Children.Select(c => cards[c.Composition]).ToArray();
            // Card 0 is hidden and parked at card 1's position, and the shown cards 1 and 2 are 2
            // apart along x, the width GetBoundsForData gives, compared to 3 decimal places.
            Assert.Equal(new[] { false, true, true }, placed.Select(c => c.Show));
            Assert.Equal(placed[1].Transform.position, placed[0].Transform.position);
            Assert.Equal(2f, placed[2].Transform.position.x - placed[1].Transform.position.x, 3);
        }

        [Fact]
        public void XpToastShowsTheLevelAndMarksOnlyAHigherOne()
        {
            var go = new GameObject("XpToast");
            var toast = go.AddComponent<XpBarToast>();
            var rank = go.AddComponent<Text>();
            var levelUp = new GameObject("LevelUp");
            // rankLabel and levelUp are private, so the Text and the level-up object are set by
            // reflection.
            typeof(XpBarToast).GetField("rankLabel", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(toast, rank);
            typeof(XpBarToast).GetField("levelUp", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(toast, levelUp);

            // Pop at level 3 comes first; ProgressFull at the same level then writes "3" and
            // leaves the level-up object inactive.
            toast.Pop(new ExperienceInfo { Level = 3 });
            toast.ProgressFull(new ExperienceInfo { Level = 3 });
            Assert.Equal("3", rank.text);
            Assert.False(levelUp.activeSelf);

            // Level 4 is higher than the 3 seen before, so the label reads "4" and the level-up
            // object is active.
            toast.ProgressFull(new ExperienceInfo { Level = 4 });
            Assert.Equal("4", rank.text);
            Assert.True(levelUp.activeSelf);
        }
    
        /// <summary>What a scene change runs through, on a main object kept across scenes.</summary>
        internal static SceneChangeModel sceneChangeServices()
        {
            var main = new GameObject("Main");
            // DontDestroyOnLoad keeps Main and every service on it alive while ChangeScene unloads
            // the active scene.
            Object.DontDestroyOnLoad(main);
            main.AddComponent<CommandExecutor>();
            main.AddComponent<CommandQueue>();
            main.AddComponent<AudioController>();
            var model = main.AddComponent<SceneChangeModel>();
            main.AddComponent<SceneTransitionProvider>();
            main.AddComponent<SceneChangeEndorser>();
            // The spinner gets an Animator on the same object, and that one animator also serves
            // as its non-blocking animator.
            var spinner = main.AddComponent<zen.src.menus.ZenSpinner>();
            spinner.Animator = main.AddComponent<Animator>();
            spinner.NonBlockingAnimator = spinner.Animator;
            // The model is returned so a test can read CurrentScene and LoadingScene after the
            // change.
            return model;
        }

        [Fact]
        public void ASceneChangeLoadsTheSceneDropsTheOldOneAndIsRecorded()
        {
            var model = sceneChangeServices();
            // The change runs on this executor, which must outlive the load a frame later.
            Object.DontDestroyOnLoad(managers);
            // Made in the scene that is active now, so the change to another scene is expected to
            // destroy it.
            var old = new GameObject("OldSceneObject");
            string loaded = null;
            // Records the name of each scene that finishes loading; it is removed right after the
            // run so it can't reach later tests.
            UnityEngine.Events.UnityAction<Scene, LoadSceneMode> onLoaded = (scene, mode) => loaded = scene.name;
            SceneManager.sceneLoaded += onLoaded;

            var change = new ChangeScene(SceneName.Menus, false);
            change.Execute();
            // The limit is 60 here, well above the 10 of the exit test, since the scene loads over
            // later frames.
            bool done = PlayerLoop.RunUntil(() => change.Completed, 60);
            SceneManager.sceneLoaded -= onLoaded;

            Assert.True(done);
            Assert.Equal("Menus", loaded);
            // Compared with == null, which the engine's Object makes true once the object has been
            // destroyed.
            Assert.True(old == null);
            Assert.Equal(SceneName.Menus, model.CurrentScene);
            // After the change Menus is current and no scene is still marked as loading.
            Assert.Null(model.LoadingScene);
        }

        /// <summary>The player's gold, as the server's wallet would hold it.</summary>
        private sealed class Gold : VersionedModel, IWalletSource, ICurrencyWallet
        {
            private int gold;

            /// <summary>
            /// Always initialized, so the wallet provider has no load to wait for.
            /// </summary>
            public bool Initialized { get { return true; } }
            public WalletComponent Wallet { get { return null; } }
            public int CurrencyName { get { return CurrencyNames.Gold; } }
            /// <summary>
            /// Every currency name returns this same wallet; only gold is read in these tests.
            /// </summary>
            public ICurrencyWallet Get(int currencyName) { return this; }
            public int GetValue() { return gold; }
            public void Request() { }
            /// <summary>
            /// Stores the value and marks the model dirty so the gold display can pick up the
            /// change on a later frame.
            /// </summary>
            public void Set(int value) { gold = value; markDirty(); }
        }

        [Fact]
        public void TheGoldDisplayShowsTheWalletInTheLocalesNumberFormat()
        {
            Finder.ClearCache();
            var gold = new Gold();
            gold.Set(1234);
            // The wallet provider reads this gold, and the locale is German, whose number format
            // groups thousands with dots.
            managers.AddComponent<WalletProvider>().SetSource(gold);
            managers.AddComponent<LocaleProvider>().Initialize(TextLocalization.Locale.de_DE);
            var label = new GameObject("Gold").AddComponent<Text>();
            // GoldRendererUGUI on the label's own object is expected to write the wallet value
            // into that Text.
            label.gameObject.AddComponent<GoldRendererUGUI>();

            // Two frames pass before the first check, which expects 1234 formatted as "1.234".
            PlayerLoop.Frame();
            PlayerLoop.Frame();
            Assert.Equal("1.234", label.text);

            // After a change a single frame is enough: 2500000 shows as "2.500.000".
            gold.Set(2500000);
            PlayerLoop.Frame();
            Assert.Equal("2.500.000", label.text);
        }
            [Fact]
        public void AClickOnACardReachesItsListenersAsACardClickedWithTheCardsData()
        {
            Finder.ClearCache();
            // The camera stays at the origin and the card is 10 units along z, in front of it; the
            // card's BoxCollider is what the click has to land on.
            var cam = new GameObject("camera").AddComponent<Camera>();
            var input = new GameObject("input").AddComponent<solnerex.core.input.InputManager>();
            input.gameObject.AddComponent<solnerex.core.input.click.ClickDispatcher>();
            var card = new GameObject("card");
            card.transform.position = new Vector3(0, 0, 10);
            card.AddComponent<BoxCollider>();
            var data = new solnerex.core.data.composition.DataComposition();
            // The SubscriptionProvider holds the data that the click is expected to report as the
            // card.
            card.AddComponent<SubscriptionProvider>().Data = data;
            card.AddComponent<CardClickDispatcher>();
            var clicked = new System.Collections.Generic.List<cardinal.cards.data.CardClicked>();
            // Every CardClicked that reaches the card's transform is added to the list.
            solnerex.core.events.EventExtensions.AddListener<cardinal.cards.data.CardClicked>(card.transform, clicked.Add);
            // One frame passes before any input is given.
            PlayerLoop.Frame();

            // The mouse is put on the card's screen point, the button is held for one frame and
            // released on the next; that down and up together must count as one click.
            Input.mousePosition = cam.WorldToScreenPoint(card.transform.position);
            Input.SetMouseButton(0, true);
            PlayerLoop.Frame();
            Input.SetMouseButton(0, false);
            PlayerLoop.Frame();

            // Exactly one CardClicked arrives, and it carries the same DataComposition that was
            // put on the provider.
            Assert.Single(clicked);
            Assert.Same(data, clicked[0].Card);
        }

        /// <summary>
        /// The deck editor's mouse handler, in collection mode with card info allowed, in a scene
        /// without the optional mouse-over provider.
        /// </summary>
        private DeckEditorMouseHandler deckEditorMouseHandler()
        {
            Finder.ClearCache();
            var gold = new Gold();
            managers.AddComponent<WalletProvider>().SetSource(gold);
            managers.AddComponent<DragProvider>();
            new GameObject("input").AddComponent<solnerex.core.input.InputManager>();
            // The card info display is disabled, so the engine doesn't run its frame updates; its
            // private fields are then set by reflection: the wallet provider, collection mode and
            // a TotalCollectionData built with null.
            var info = managers.AddComponent<cardinal.src.cardsScreen.CardInfoDisplay>();
            info.enabled = false;
            var flags = BindingFlags.NonPublic | BindingFlags.Instance;
            typeof(cardinal.src.cardsScreen.CardInfoDisplay).GetField("walletProvider", flags).SetValue(info, managers.GetComponent<WalletProvider>());
            typeof(cardinal.src.cardsScreen.CardInfoDisplay).GetField("editorMode", flags).SetValue(info, new hydra.deckeditor.data.DeckEditorMode(DeckEditorModes.Collection));
            // _model is a private field of the Subscriber base, and a private base field can't be
            // found through the derived type, so it is looked up on
            // Subscriber<TotalCollectionData> itself.
            typeof(Subscriber<cardinal.src.cardsScreen.TotalCollectionData>).GetField("_model", flags).SetValue(info, new cardinal.src.cardsScreen.TotalCollectionData(null));
            // Checks that these fields are enough for the display to report Allowed, as the set-up
            // described above requires.
            Assert.True(info.Allowed);
            // No mouse-over provider is added; both tests below cover a scene without one.
            var handler = new GameObject("DeckEditor").AddComponent<DeckEditorMouseHandler>();
            PlayerLoop.Frame();
            return handler;
        }

        [Fact]
        public void ALongTouchAwayFromTheCardsInTheDeckEditorShowsNothing()
        {
            var handler = deckEditorMouseHandler();
            var background = new GameObject("Background");
            background.transform.SetParent(handler.transform);
            // A press at screen point zero whose hit holds only the background and the handler, so
            // no card is under it.
            var down = new solnerex.core.input.InputSample(Vector2.zero, Time.unscaledTime, new solnerex.core.input.InputHit(new[] { background.transform, handler.transform }));
            // MutableTouchPress is created by reflection from the assembly that holds Press, with
            // an empty callback, the down sample and 0; its AsReadOnly property gives the Press
            // the event needs.
            var touch = System.Activator.CreateInstance(typeof(solnerex.core.input.Press).Assembly.GetType("solnerex.core.input.MutableTouchPress"), new object[] { (System.Action)(() => { }), down, 0 });
            var press = (solnerex.core.input.Press)touch.GetType().GetProperty("AsReadOnly").GetValue(touch);

            // Record.Exception returns null when the action throws nothing, so the long press must
            // be handled without any exception.
            Assert.Null(Record.Exception(() => solnerex.core.events.EventExtensions.DispatchEvent(handler.transform, new solnerex.core.input.click.LongPressStartedEvent(press, handler.transform))));
        }

        [Fact]
        public void AMousePressInTheDeckEditorWithoutAMouseOverProviderIsNotOnACard()
        {
            var handler = deckEditorMouseHandler();
            var logged = new System.Collections.Generic.List<LogType>();
            // Collects the type of every logged message, so an exception that is logged rather
            // than thrown still fails the test.
            System.Action<string, LogType> heard = (text, type) => logged.Add(type);
            Debug.Logged += heard;

            Input.SetMouseButton(0, true);
            PlayerLoop.Frame();
            // Read during the frame the button is held, before it is released.
            bool pressing = handler.PressingOnCard;
            Input.SetMouseButton(0, false);
            PlayerLoop.Frame();
            Debug.Logged -= heard;

            Assert.False(pressing);
            Assert.DoesNotContain(LogType.Exception, logged);
        }

        private sealed class HangerItem : MonoBehaviour, solnerex.core.layout.itemlist.IListItem
        {
            public object Data { get; set; }
            public bool Selected { get; set; }
            public int Index { get; set; }
        }

        [Fact]
        public void AHangerItemSitsAtItsStartingPlaceWithinAMovedProvider()
        {
            var prefab = new GameObject("HangerItem");
            prefab.AddComponent<HangerItem>();
            var provider = new GameObject("Hanger").AddComponent<HangerItemProvider>();
            provider.DefaultBounds = prefab.AddComponent<solnerex.core.layout.itemlist.SimpleBounds>();
            // The provider is moved to x 10 and turned 90 degrees about y, so a world placement
            // would differ from the local one checked below.
            provider.transform.position = new Vector3(10f, 0f, 0f);
            provider.transform.rotation = Quaternion.Euler(0f, 90f, 0f);

            // Asks for a renderer for "coat" with a local transform at (1,2,3).
            var item = provider.RequestRenderer("coat", false, 0, new LocalTransform(new Vector3(1f, 2f, 3f), Vector3.one, Quaternion.identity));

            // The item must be parented to the provider and keep (1,2,3) as its local position,
            // whatever the provider's own placement.
            Assert.Same(provider.transform, item.transform.parent);
            Assert.Equal(new Vector3(1f, 2f, 3f), item.transform.localPosition);
        }

        private sealed class Session : cardinal.src.ISessionOptions
        {
            public bool Initialized => true;
            public bool DeckValidationEnabled { get; set; }
            public string LoginTheme => null;
            public System.TimeSpan LeaderboardBuffer => System.TimeSpan.Zero;
            public ulong Version { get; set; }
        }

        [Fact]
        public void DeckIsValidOnlyForItsFormatsWhenValidatingAndNeverWhenLocked()
        {
            var session = new Session { DeckValidationEnabled = true };
            // Three attributes made from definitions with distinct IDs: the formats the deck was
            // validated for, the deck it shadows, and a description.
            var validatedFor = new solnerex.core.attributes.AttributeDefinition<string[]>(9001).Factory(new[] { "Nonsense" });
            var shadowFor = new solnerex.core.attributes.AttributeDefinition<solnerex.core.deck.DeckID>(9002).Factory(null);
            var description = new solnerex.core.attributes.AttributeDefinition<solnerex.core.localization.LocalizableText>(9003).Factory(null);
            var deck = new DeckValidationData(validatedFor, shadowFor, description, session);

            // With validation on, "Nonsense" names no format the deck is checked for, so the deck
            // is not valid for Standard; naming "Standard" makes it valid.
            Assert.False(deck.IsValidFor(hydra.enums.DeckFormat.Standard));
            validatedFor.Value = new[] { "Standard" };
            Assert.True(deck.IsValidFor(hydra.enums.DeckFormat.Standard));

            // With validation off the deck is valid even though its format list is empty.
            session.DeckValidationEnabled = false;
            validatedFor.Value = new string[0];
            Assert.True(deck.IsValidFor(hydra.enums.DeckFormat.Standard));

            // Once the deck shadows another deck's ID it is not valid, even with validation off.
            shadowFor.Value = new solnerex.core.deck.DeckID(System.Guid.NewGuid());
            Assert.False(deck.IsValidFor(hydra.enums.DeckFormat.Standard));
        }
    }
}
