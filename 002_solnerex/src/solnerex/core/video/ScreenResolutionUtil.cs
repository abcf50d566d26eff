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
    }
}
