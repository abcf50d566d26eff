// Stand-in for the game engine's Input. There are no devices: whoever runs the frame loop (the start
// or a test) feeds keys and the mouse position between frames, and the program reads them here as it
// would read the engine's.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly Dictionary<KeyCode, bool> keys = new Dictionary<KeyCode, bool>();
        private static readonly Dictionary<KeyCode, int> changedInFrame = new Dictionary<KeyCode, int>();

        public static Vector3 mousePosition { get; set; }

        public static IMECompositionMode imeCompositionMode { get; set; }

        /// <summary>Presses or releases a key; the next frame sees the change.</summary>
        public static void SetKey(KeyCode key, bool down)
        {
            if (GetKey(key) == down)
                return;
            keys[key] = down;
            changedInFrame[key] = Time.frameCount + 1;
        }

        public static bool GetKey(KeyCode key)
        {
            bool down;
            return keys.TryGetValue(key, out down) && down;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return GetKey(key) && changedThisFrame(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return !GetKey(key) && changedThisFrame(key);
        }

        private static bool changedThisFrame(KeyCode key)
        {
            int frame;
            return changedInFrame.TryGetValue(key, out frame) && frame == Time.frameCount;
        }
    
        private static readonly Dictionary<int, bool> buttons = new Dictionary<int, bool>();
        private static readonly Dictionary<int, int> buttonChangedInFrame = new Dictionary<int, int>();

        /// <summary>Presses or releases a mouse button (0 left, 1 right, 2 middle); the next frame sees it.</summary>
        public static void SetMouseButton(int button, bool down)
        {
            if (GetMouseButton(button) == down)
                return;
            buttons[button] = down;
            buttonChangedInFrame[button] = Time.frameCount + 1;
        }

        public static bool GetMouseButton(int button)
        {
            bool down;
            return buttons.TryGetValue(button, out down) && down;
        }

        public static bool GetMouseButtonDown(int button)
        {
            int frame;
            return GetMouseButton(button) && buttonChangedInFrame.TryGetValue(button, out frame) && frame == Time.frameCount;
        }

        public static bool GetMouseButtonUp(int button)
        {
            int frame;
            return !GetMouseButton(button) && buttonChangedInFrame.TryGetValue(button, out frame) && frame == Time.frameCount;
        }

        /// <summary>No joysticks are connected to the stand-in.</summary>
        public static string[] GetJoystickNames()
        {
            return new string[0];
        }
    

        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>Sets a named axis (as a device would), e.g. "Mouse ScrollWheel".</summary>
        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        public static float GetAxis(string axisName)
        {
            float value;
            return axes.TryGetValue(axisName, out value) ? value : 0f;
        }

        /// <summary>True in the frame in which any key or mouse button went down.</summary>
        public static bool anyKeyDown
        {
            get
            {
                foreach (var key in keys.Keys)
                    if (GetKeyDown(key))
                        return true;
                foreach (var button in buttons.Keys)
                    if (GetMouseButtonDown(button))
                        return true;
                return false;
            }
        }

        private static readonly Dictionary<string, bool> virtualButtons = new Dictionary<string, bool>();
        private static readonly Dictionary<string, int> virtualButtonChangedInFrame = new Dictionary<string, int>();

        /// <summary>Presses or releases a named button (as a device would), e.g. "Submit"; the next frame sees it.</summary>
        public static void SetButton(string buttonName, bool down)
        {
            if (isButtonDown(buttonName) == down)
                return;
            virtualButtons[buttonName] = down;
            virtualButtonChangedInFrame[buttonName] = Time.frameCount + 1;
        }

        private static bool isButtonDown(string buttonName)
        {
            bool down;
            return virtualButtons.TryGetValue(buttonName, out down) && down;
        }

        public static bool GetButtonDown(string buttonName)
        {
            int frame;
            return isButtonDown(buttonName) && virtualButtonChangedInFrame.TryGetValue(buttonName, out frame) && frame == Time.frameCount;
        }

        public static bool GetButtonUp(string buttonName)
        {
            int frame;
            return !isButtonDown(buttonName) && virtualButtonChangedInFrame.TryGetValue(buttonName, out frame) && frame == Time.frameCount;
        }
    
        /// <summary>The fingers on the screen this frame; whoever runs the frame loop sets them.</summary>
        public static Touch[] touches { get; set; } = new Touch[0];

        /// <summary>The characters typed this frame; whoever runs the frame loop sets them.</summary>
        public static string inputString { get; set; } = string.Empty;
    }
}
