using solnerex.core;
using solnerex.core.localization.service;

using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.settings {
    /// <summary> Readable <see cref="Text"/> label that displays the appropriate info on the
    ///            <see cref="LocalizationProvider"/> to the option dialog. </summary>
    /// <para>
    /// Attach this to a <see cref="Text"/> object within the Options Menu to intercept or query the
    /// relevant information contained in the <see cref="LocalizationProvider"/>.  For now,
    /// the only thing this reports back is the version number.
    /// </para>
    [RequireComponent(typeof(Text))]
    public class LocalizationVersionText : MonoBehaviour {

        [SerializeField]
        private string locKey = "hydra.global.label.localizationVersion";

        private Text label;
        private LocalizationProvider localeProvider;
        /// <summary>
        /// Starts false, matching an uninitialized provider, so no update happens until
        /// initialization flips.
        /// </summary>
        private bool cached;

        private void Awake() {
            label = GetComponent<Text>();
            label.text = string.Empty;
        }

        private void Start() {
            localeProvider = Finder.FindOrThrow<LocalizationProvider>();
        }

        private void Update() {
            // Refreshes the label only when the initialized state changes, so a version change
            // while still initialized is not shown.
            if(cached != localeProvider.Initialized) {

                cached = localeProvider.Initialized;

                if(localeProvider.Initialized) {
                    label.text = L.LT(locKey, localeProvider.Version);
                } else {
                    label.text = string.Empty;
                }
            }
        }
    }
}
