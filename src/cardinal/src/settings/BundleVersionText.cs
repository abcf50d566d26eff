using solnerex.core;
using solnerex.u5bundles.bundles;
using solnerex.core.U5bundles.bundlemanager;

using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.settings {
    /// <summary> Readable <see cref="Text"/> component that shows the current bundle version of the launched game.</summary>
    /// <para>
    /// Uses the <see cref="BundleManager"/> to query bundle version of the underlying
    /// launched game.
    /// </para>
    [RequireComponent(typeof(Text))]
    public class BundleVersionText : MonoBehaviour {

        [SerializeField]
        private string locKey = "hydra.global.label.bundleVersion";

        private Text label;
        private BundleManager bundles;
        /// <summary>
        /// -1 forces the first Update to refresh the label.
        /// </summary>
        private int cached = -1;

        private void Awake() {
            label = GetComponent<Text>();
            label.text = string.Empty;
        }

        private void Start() {
            bundles = Finder.FindOrThrow<BundleManager>();
        }

        private void Update() {
            // Only rewrites the label when the manifest version changes; zero or negative means
            // unknown and shows empty text.
            if(cached != bundles.ManifestVersion) {
                cached = bundles.ManifestVersion;
                if(bundles.ManifestVersion > 0) {
                    label.text = L.LT(locKey, bundles.ManifestVersion);
                } else {
                    label.text = string.Empty;
                }
            }
        }
    }
}
