/*
 * Provides the Android OBB settings the preloader reads: the asset URL from Prefs, a fixed client
 * version and startup scene names, and a downloaded flag kept in PlayerPrefs. Starting the
 * component reports application start to analytics.
 */
using cardinal.preferences;
using cardinal.src.analytics;
using UnityEngine;

namespace cardinal.preloading.android {

    class CardinalObbConfiguration : MonoBehaviour, solnerex.core.android.obb.IObbConfiguration {

        const string OBB_KEY = "OBB_VERSION";

        public string ObbAssetUrl {
            get {
                return Prefs.AssetURL;
            }
        }

        public string ClientVersion {
            get {
                return "1.66.1.3311";
            }
        }

        public string AndroidStartupScene {
            get {
                return "Main";
            }
        }

        public string NonAndroidStartupScene {
            get {
                return "Main";
            }
        }

        bool solnerex.core.android.obb.IObbConfiguration.ObbDownloaded {
            get {
                // True only when the stored value equals the current client version, so a build
                // with a new version reads as not downloaded and the stored value no longer
                // counts.
                return PlayerPrefs.GetString(OBB_KEY) == this.ClientVersion;
            }
            set {
                if (value) {
                    PlayerPrefs.SetString(OBB_KEY, this.ClientVersion);
                } else {
                    PlayerPrefs.DeleteKey(OBB_KEY);
                }
                // Save writes the change to disk at once rather than waiting for the application
                // to quit.
                PlayerPrefs.Save();
            }
        }

        void Start() {
            CardinalAnalytics.ApplicationStarted();
        }
    }
}
