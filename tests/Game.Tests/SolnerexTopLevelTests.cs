/*
 * Checks engine-level behaviour driven by the PlayerLoop: HUD anchoring, tab focus order and focus
 * clearing, dragging a handle along a track, cursor selection, equality of entity-list responses,
 * and the memory watchdog. Each test sets Input state or component fields, sometimes private ones
 * through reflection, then calls PlayerLoop.Frame so components update before it asserts. The
 * constructor resets the loop and the mouse position, the field helper places focusables at chosen
 * positions, and tap presses and releases a key over two frames.
 */
using System.Collections.Generic;
using System.Reflection;
using solnerex.core.events;
using solnerex.core.match;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Putting this class in the same xUnit collection as ServerLinkTests makes them run one after
    /// another instead of in parallel, since both drive the shared PlayerLoop and Input state.
    /// </summary>
    [Collection("Engine")]
    public class SolnerexTopLevelTests
    {
        public SolnerexTopLevelTests()
        {
            PlayerLoop.Reset();
            Input.mousePosition = Vector3.zero;
        }

        private class Field : MonoFocusable
        {
            /// <summary>
            /// Makes Size an ordinary settable property so a focusable can be created without
            /// further setup.
            /// </summary>
            public override Vector3 Size { get; set; }
        }

        /// <summary>
        /// Tab order follows the position given here, with z fixed at 0.
        /// </summary>
        private static Field field(string name, float x, float y)
        {
            var go = new GameObject(name);
            go.transform.position = new Vector3(x, y, 0);
            return go.AddComponent<Field>();
        }

        /// <summary>
        /// Holding the key for one frame and releasing it the next makes a single press, so
        /// consecutive taps are seen as separate presses.
        /// </summary>
        private static void tap(KeyCode key)
        {
            Input.SetKey(key, true);
            PlayerLoop.Frame();
            Input.SetKey(key, false);
            PlayerLoop.Frame();
        }

        [Fact]
        public void HudKeepsItsElementsOnTheirAnchorsAsTheCameraMoves()
        {
            var camGo = new GameObject("hudCamera");
            var cam = camGo.AddComponent<Camera>();
            camGo.AddComponent<HUD>();
            var elementGo = new GameObject("corner");
            elementGo.transform.SetParent(camGo.transform);
            var element = elementGo.AddComponent<HUDElement>();
            element.Anchor = TextAnchor.UpperLeft;

            // One frame lets the HUD position its element; UpperLeft then projects to screen x 0
            // and y Screen.height, the top-left corner, because screen y grows upward.
            PlayerLoop.Frame();
            Vector3 before = element.transform.position;
            Vector3 onScreen = cam.WorldToScreenPoint(before);
            Assert.Equal(0f, onScreen.x, 2);
            Assert.Equal(Screen.height, onScreen.y, 2);

            camGo.transform.position = new Vector3(5, 0, 0);
            PlayerLoop.Frame();
            // Moving the camera 5 units along x moves a locked element by the same 5 units, which
            // keeps its screen point at the corner.
            Assert.Equal(before.x + 5, element.transform.position.x, 3);
            onScreen = cam.WorldToScreenPoint(element.transform.position);
            Assert.Equal(0f, onScreen.x, 2);
            Assert.Equal(Screen.height, onScreen.y, 2);

            // Once unlocked, the HUD leaves a position set by hand unchanged across frames.
            element.LockToHUD = false;
            element.transform.localPosition = new Vector3(1, 2, 3);
            PlayerLoop.Frame();
            Assert.Equal(new Vector3(1, 2, 3), element.transform.localPosition);
        }

        [Fact]
        public void TabMovesFocusTopToBottomAndEscapeClearsIt()
        {
            var lower = field("lower", 0, 0);
            var upperRight = field("upperRight", 1, 1);
            var upperLeft = field("upperLeft", -1, 1);
            int changes = 0;
            upperLeft.AddListener<MonoFocusable.FocusChange>(() => changes++);
            // This frame registers the three fields; a field created after it is not registered,
            // as the next test shows.
            PlayerLoop.Frame();

            // The order runs along the top row from left to right, then down: upperLeft (-1,1),
            // upperRight (1,1), then lower (0,0), and after that it wraps back to upperLeft.
            tap(KeyCode.Tab);
            Assert.True(upperLeft.HasFocus);
            Assert.Equal(1, changes);
            tap(KeyCode.Tab);
            Assert.True(upperRight.HasFocus);
            Assert.False(upperLeft.HasFocus);
            tap(KeyCode.Tab);
            Assert.True(lower.HasFocus);
            tap(KeyCode.Tab);
            Assert.True(upperLeft.HasFocus);

            Input.SetKey(KeyCode.LeftShift, true);
            // With Shift held, Tab steps backwards, so from upperLeft it wraps to lower.
            tap(KeyCode.Tab);
            Input.SetKey(KeyCode.LeftShift, false);
            Assert.True(lower.HasFocus);

            tap(KeyCode.Escape);
            Assert.False(FocusManager.Instance.CurrentlyFocused);
            Assert.False(lower.HasFocus);
        }

        [Fact]
        public void OnlyRegisteredFocusablesTakeFocusAndADestroyedOneLosesIt()
        {
            var a = field("a", 0, 0);
            PlayerLoop.Frame();
            var late = field("late", 0, 5);

            // late was created after the registering frame, so its focus request is ignored.
            FocusManager.Instance.RequestFocus(late);
            Assert.False(late.HasFocus);

            FocusManager.Instance.RequestFocus(a);
            Assert.True(a.HasFocus);
            Object.Destroy(a.gameObject);
            // Destroying the focused object clears the current focus by the next frame.
            PlayerLoop.Frame();
            Assert.False(FocusManager.Instance.CurrentlyFocused);
        }

        [Fact]
        public void DraggingTheHandleMovesItAlongItsTrackBetweenStartAndEnd()
        {
            var mouse = MouseManager.Instance;
            new GameObject("camera").AddComponent<Camera>();
            var track = new GameObject("track");
            // At z 10 the track sits in front of the camera, so the handle projects onto the
            // screen and the mouse can hit its collider.
            track.transform.position = new Vector3(0, 0, 10);
            var handleGo = new GameObject("handle");
            handleGo.transform.SetParent(track.transform);
            handleGo.AddComponent<BoxCollider>();
            var handle = handleGo.AddComponent<Dragable>();
            // Percent maps local x over the bounds -2 to 2; x 1 gives (1 - (-2)) / 4 = 0.75, and x
            // 9 is clamped to 2, which gives 1.
            handle.LocalBound1 = new Vector3(-2, 0, 0);
            handle.LocalBound2 = new Vector3(2, 0, 0);
            handle.DragEnabled = true;
            var seen = new List<string>();
            // Changed events from the handle are heard on its parent track, with the listener
            // recording Active and Percent for each event.
            track.transform.AddListener<Dragable.Changed>(e => seen.Add(e.Dragable.Active + ":" + e.Dragable.Percent));
            var cam = Object.FindObjectOfType<Camera>();
            PlayerLoop.Frame();

            Input.mousePosition = cam.WorldToScreenPoint(handleGo.transform.position);
            Input.SetMouseButton(0, true);
            PlayerLoop.Frame();
            Assert.True(handle.Active);

            Input.mousePosition = cam.WorldToScreenPoint(new Vector3(1, 0, 10));
            PlayerLoop.Frame();
            Assert.Equal(0.75f, handle.Percent, 3);
            Assert.Equal(1f, handleGo.transform.localPosition.x, 3);

            Input.mousePosition = cam.WorldToScreenPoint(new Vector3(9, 0, 10));
            PlayerLoop.Frame();
            Assert.Equal(1f, handle.Percent, 3);

            Input.SetMouseButton(0, false);
            PlayerLoop.Frame();
            Assert.False(handle.Active);
            // One event each for the press, the two moves and the release, and Percent stays at 1
            // after the release.
            Assert.Equal(new[] { "True:0", "True:0.75", "True:1", "False:1" }, seen);
        }

        [Fact]
        public void APressWithDragOffStartsNoDrag()
        {
            var mouse = MouseManager.Instance;
            new GameObject("camera").AddComponent<Camera>();
            var handleGo = new GameObject("handle");
            handleGo.transform.position = new Vector3(0, 0, 10);
            handleGo.AddComponent<BoxCollider>();
            // DragEnabled is left unset here, and a press on the handle does not make it Active.
            var handle = handleGo.AddComponent<Dragable>();
            var cam = Object.FindObjectOfType<Camera>();
            PlayerLoop.Frame();

            Input.mousePosition = cam.WorldToScreenPoint(handleGo.transform.position);
            Input.SetMouseButton(0, true);
            PlayerLoop.Frame();
            Assert.False(handle.Active);
            Input.SetMouseButton(0, false);
            PlayerLoop.Frame();
        }

        [Fact]
        public void CursorManagerShowsTheNamedCursorUnlessHidden()
        {
            var go = new GameObject("cursors");
            // The object is kept inactive while the private Cursors list is set through
            // reflection, then activated, so the manager starts with the list already in place.
            go.SetActive(false);
            var manager = go.AddComponent<CursorManager>();
            var hand = new GameObject("hand").AddComponent<CursorDefinition>();
            hand.Texture = new Texture2D();
            typeof(CursorManager).GetField("Cursors", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(manager, new[] { new CursorRecord { Name = "hand", Cursor = hand } });
            go.SetActive(true);
            PlayerLoop.Frame();

            manager.SetCursor("hand");
            Assert.Same(hand.Texture, Cursor.texture);
            // An unknown name leaves the current cursor unchanged.
            manager.SetCursor("missing");
            Assert.Same(hand, manager.Current);

            // Hide clears the cursor texture on the next frame, and SetCursor(null) clears it as
            // well, while GetCursor with an unknown name throws.
            manager.Hide = true;
            PlayerLoop.Frame();
            Assert.Null(Cursor.texture);
            manager.Hide = false;
            manager.SetCursor(null);
            Assert.Null(Cursor.texture);
            Assert.Throws<KeyNotFoundException>(() => manager.GetCursor("missing"));
        }

        [Fact]
        public void EntityListResponsesAreEqualForTheSameEntitiesInAnyOrderOnly()
        {
            EntityID a = new EntityID(System.Guid.NewGuid()), b = new EntityID(System.Guid.NewGuid());

            // Equality ignores order but counts duplicates, so { a, a, b } differs from { a, b, b
            // }, and lists of different lengths differ.
            Assert.Equal(new EntityListTargetResponse(new[] { a, b }), new EntityListTargetResponse(new[] { b, a }));
            Assert.NotEqual(new EntityListTargetResponse(new[] { a, a, b }), new EntityListTargetResponse(new[] { a, b, b }));
            Assert.NotEqual(new EntityListTargetResponse(new[] { a }), new EntityListTargetResponse(new[] { a, b }));
        }
    
        [Fact]
        public void MemoryWatchdogOnAMinSpecDeviceFreesMemoryOverItsThresholdAndRaisesItFromWhatRemains()
        {
            new GameObject("audio").AddComponent<AudioController>();
            new GameObject("commands").AddComponent<solnerex.core.commands.CommandExecutor>();
            var watchdog = new GameObject("watchdog").AddComponent<MemoryWatchdog>();
            // Setting the private forceMinSpec flag makes the watchdog act as if it were running
            // on a min-spec device.
            typeof(MemoryWatchdog).GetField("forceMinSpec", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(watchdog, true);
            int warnings = 0;
            watchdog.OnMemoryWarningResolution += () => warnings++;
            // Holding 12 MiB pushes usage over the threshold, and KeepAlive below keeps the array
            // alive until the watchdog has reacted.
            var held = new byte[12 * 1024 * 1024];
            FieldInfo valley = typeof(MemoryWatchdog).GetField("memValley", BindingFlags.NonPublic | BindingFlags.Instance);
            FieldInfo max = typeof(MemoryWatchdog).GetField("maxMemory", BindingFlags.NonPublic | BindingFlags.Instance);

            // Runs at most 100 frames until the watchdog records a memory valley, which happens
            // once it has acted on the warning.
            Assert.True(PlayerLoop.RunUntil(() => (long)valley.GetValue(watchdog) > 0, 100));
            System.GC.KeepAlive(held);

            Assert.True(watchdog.isMemoryMinSpecDevice());
            Assert.Equal(1, warnings);
            // The single warning leaves the new maximum 10 MiB above the recorded valley.
            Assert.Equal((long)valley.GetValue(watchdog) + 10 * 1024 * 1024, (long)max.GetValue(watchdog));
        }
    }
}
