using UnityEngine;

namespace solnerex.core.video.settings{

    /// <summary>
    /// Settings that control the way the screen is rendered.
    /// </summary>
    public struct ScreenSettings{

        public ScreenResolution Resolution;
        public bool IsWindowed;

        /// <summary>
        /// Both values are kept exactly as passed; nothing here checks or clamps the resolution.
        /// </summary>
        public ScreenSettings(ScreenResolution resolution, bool isWindowed){
            Resolution = resolution;
            IsWindowed = isWindowed;
        }
    }
}
