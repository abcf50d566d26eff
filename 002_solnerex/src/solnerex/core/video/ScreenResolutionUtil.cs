using UnityEngine;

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
    }
}
