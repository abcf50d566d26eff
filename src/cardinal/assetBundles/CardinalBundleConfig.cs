/*
 * Gives the asset bundle system its download settings from Prefs config entries, allows four
 * requests at once, and writes failed requests and retries to the Unity log as errors and
 * warnings.
 */
using solnerex.core.settings.config.definitions;
using zen.src.preferences;

namespace cardinal.assetBundles 
{
    public class CardinalBundleConfig : solnerex.core.bundles.IAssetBundleConfig
    {
        /// <summary>
        /// Each read goes through Prefs, so the first one runs its static constructor; the casts
        /// rely on conversions declared by the definition types.
        /// </summary>
        public string VersionURL => (string)Prefs.VersionURL;
        public string AssetURL => (string)Prefs.AssetURL;
        public bool UseVersionedAssetNames => (bool)Prefs.VersionedAssetNames;
        public int MaxConcurrentRequests => 4;

        public void InitConfig()
        {
            //Just here to satisfy the interface
        }

        public void HandleError(string Request, string Reason)
        {
            UnityEngine.Debug.LogError(string.Format("Request error {0} - {1}", Request, Reason));
        }

        public void HandleReattempt(string Request, int number, string status)
        {
            UnityEngine.Debug.LogWarning(string.Format("Request Reattempt {0} Attempt {1} - {2}", Request, number, status));
        }
    }
}
