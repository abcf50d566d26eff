using UnityEngine;
using solnerex.core.video.settings;

namespace solnerex.core.video
{
    public static class ScreenResolutionUtil
    {
        /// <summary>
        /// Whether the screen has a 4:3 aspect, as a 1024x768 one does.
        /// </summary>
        public static bool Is4By3()
        {
            return Screen.width * 3 == Screen.height * 4;
        }

        /// <summary>
        /// Whether the screen is 4K, 3840x2160 or more.
        /// </summary>
        public static bool Is4K
        {
            get { return Screen.width >= 3840 && Screen.height >= 2160; }
        }

        /// <summary>
        /// Whether width by height has a 16:9 aspect, as 1920x1080 has.
        /// </summary>
        public static bool Is16By9(int width, int height)
        {
            return width * 9 == height * 16;
        }

        /// <summary>
        /// Puts the settings' resolution on the screen, full screen unless they are windowed.
        /// </summary>
        public static void Apply(ScreenSettings settings)
        {
            Screen.SetResolution(settings.Resolution.Width, settings.Resolution.Height, !settings.IsWindowed);
        }
    }
}
