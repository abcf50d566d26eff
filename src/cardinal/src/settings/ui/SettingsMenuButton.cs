using cardinal.preferences;

using solnerex.core.platform;
using solnerex.core.ui.ugui.button;

using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.settings.ui {
    /// <summary>
    /// Opens the settings dialog on click.
    /// </summary>
    [RequireComponent(typeof(ButtonSkinText))]
    public class SettingsMenuButton : OptionsMenuButton {

        /// <summary>
        /// Query provider to determine whether or not client should only open audio settings or
        /// audio and video.
        /// </summary>
        private bool isAudioOnly {
            // Mobile, WebGL or the hide-video preference each restrict settings to audio only.
            get {
                return Application.isMobilePlatform ||
                    (bool)Prefs.HideVideoSettings ||
                    PlatformUtil.IsWebGL;
            }
        }

        /// <summary>
        /// Sets the text label of this settings button and passes forward
        /// the appropriate operation to occur when clicked.
        /// </summary>
        protected override void modelChanged() {
            GetComponent<ButtonSkinText>().Text = L.LT(isAudioOnly ? "options.buttons.audio" : "options.buttons.videoaudio");
        }

        /// <summary>
        /// Opens the settings menu post close operation.
        /// </summary>
        protected override void clickOperation() {
            // Reopens the options menu once the settings dialog is done.
            model.PostCloseRoutine = new ShowSettingsDialog(isAudioOnly);
            model.Reopen = true;
        }
    }
}
