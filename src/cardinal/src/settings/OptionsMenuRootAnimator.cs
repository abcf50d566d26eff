using cardinal.src.dialogs;
using cardinal.src.login;

using UnityEngine;

namespace cardinal.src.settings {
    /// <summary>
    /// Defines Animation state changes for rendering, and behaviors for the Options Menu.
    /// </summary>
    [RequireComponent(typeof(Animator), typeof(FlatDialog))]
    public class OptionsMenuRootAnimator : Subscriber<OptionsMenuConfiguration> {

        [SerializeField]
        private OptionsCloseUIGroup[] closeUIGroups;

        private Animator animator;

        /// <summary>
        /// Close requests from the dialog are routed into the close animation.
        /// </summary>
        private void Awake() {
            animator = GetComponent<Animator>();
            FlatDialog dlg = GetComponent<FlatDialog>();
            dlg.CloseRequest.AddListener(event_AnimateClosed);
        }

        protected override void modelChanged() {
            // Concede or resign shows in a match, adventure or gauntlet; audio and video settings
            // are hidden while playing or observing.
            bool quitOrResignOptionsOn = model.PlayingMatch || model.InAdventure || model.InGauntlet;
            bool audioVideoOptionsOn = !model.PlayingMatch && !model.Observing;

            foreach(OptionsCloseUIGroup closeUIGroup in closeUIGroups) {
                if(closeUIGroup.logoutButton != null) {
                    closeUIGroup.logoutButton.SetActive(shouldLogoutBeAvailable());
                }
                if(closeUIGroup.exitButton != null) {
                    closeUIGroup.exitButton.SetActive(!Application.isMobilePlatform);
                }
                // The divider shows only if at least one of its buttons is active, so it must be
                // evaluated after them.
                if(closeUIGroup.closeDivider != null) {
                    closeUIGroup.closeDivider.SetActive(
                        (closeUIGroup.logoutButton != null && closeUIGroup.logoutButton.activeSelf)
                            || (closeUIGroup.exitButton != null && closeUIGroup.exitButton.activeSelf));
                }
            }

            animator.SetBool("Concede", quitOrResignOptionsOn);
            animator.SetBool("Credits", audioVideoOptionsOn);
            animator.SetBool("Glossary", model.LoggedIn);
            // Triggered last so the open animation sees all the flags just set.
            animator.SetTrigger("OpenReady");
        }

        public void event_AnimateClosed() {
            animator.SetTrigger("Close_Options");
        }


        /// <summary>
        /// Determines whether or not the player should be able to log out of their current session
        /// via the client UI.
        /// </summary>
        /// <returns>Boolean value where the player should be able to log out in the
        ///          client's current state.</returns>
        private bool shouldLogoutBeAvailable() {
            // Logout requires a signed-in non-guest account outside a match and not started
            // through that launcher.
            return  model.LoggedIn &&
                    !LoginUtil.LaunchedThroughTALDENOLauncher() &&
                    !model.PlayingMatch &&
                    !model.IsGuestAccount;
        }
    }
}
