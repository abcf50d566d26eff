/*
 * Tells the platform layer which platforms exist and which one this device is. It chooses Desktop
 * or Phone once, from the screen's diagonal size and its aspect ratio.
 */
using UnityEngine;
using solnerex.core.platform;
using solnerex.core.video;

namespace cardinal.src.platform
{
    [PlatformUtil]
    internal class CardinalPlatformUtil : IPlatformUtil
    {
        private uint currentPlatform;

        public const uint DESKTOP = 1;
        public const uint PHONE = 2;
        public const uint DEFAULT = DESKTOP;
        private static float platformSizeThreshold = 6.5f;
        /// <summary>
        /// Indexed by platform ID: index 0 names the unset state, and DESKTOP and PHONE index their
        /// own names.
        /// </summary>
        private string[] platforms =
        {
            "Uninitialized",
            "Desktop",
            "Phone"
        };

        public string[] Platforms
        {
            get
            {
                return platforms;
            }
        }

        public uint DefaultPlatform
        {
            get
            {
                return DEFAULT;
            }
        }

        public uint CurrentPlatform
        {
            get
            {
                // Computed on the first read and then cached. For example, a diagonal of 5.8 on a
                // screen that is not 4:3 gives PHONE, and a 4:3 screen gives DESKTOP at any size.
                if (currentPlatform == 0)
                {
                    if (PlatformUtil.GetDiagonalScreenSize() > platformSizeThreshold || ScreenResolutionUtil.Is4By3())
                    {
                        currentPlatform = DESKTOP;
                    }
                    else
                    {
                        currentPlatform = PHONE;
                    }
                }

                return currentPlatform;
            }
        }

        public string CurrentPlatformAsString
        {
            get
            {
                // Reads the field directly, so it returns Uninitialized until CurrentPlatform has
                // been read once.
                return platforms[(int)currentPlatform];
            }
        }
    }
}
