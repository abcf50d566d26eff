// Stand-in for the game engine's Screen: the size of the window the program draws to. There is no
// window; the size is the one last set.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; private set; } = 1280;

        public static int height { get; private set; } = 720;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }

        /// <summary>There is no display to list modes of: the window's own size is the one mode.</summary>
        public static Resolution[] resolutions
        {
            get { return new[] { new Resolution { width = width, height = height } }; }
        }

        /// <summary>0: the density of a display that isn't there is unknown.</summary>
        public static float dpi { get { return 0f; } }

        public static int sleepTimeout { get; set; }

        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;

        public static bool autorotateToLandscapeLeft { get; set; }

        public static bool autorotateToLandscapeRight { get; set; }

        public static bool autorotateToPortrait { get; set; }

        public static bool autorotateToPortraitUpsideDown { get; set; }

        /// <summary>Whether the window covers the whole screen; there is no window, so it is only kept.</summary>
        public static bool fullScreen { get; set; }
    }
}
