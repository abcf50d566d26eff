using System.Collections;

using cardinal.src.adventure.classSelect;

using UnityEngine;

namespace cardinal.src.scenes.transitions.scenetransitions {
    /// <summary> Our class select specific scene transitions. </summary>
    /// <para>
    /// This <see cref="HandleSceneTransition"/> acts as a manager for its
    /// child <see cref="ConfigureArenaClassAnimator"/> elements. As a
    /// <see cref="HandleSceneTransition"/>, the
    /// <see cref="ArenaClassPickHandleSceneTransition"/>'s signal to
    /// <see cref="SceneTransitionProvider"/> that the fade-in or fade-out is finished
    /// is withheld until the using class is ready to present. As each
    /// <see cref="ConfigureArenaClassAnimator"/> is dismissed,
    /// its visibility is checked (to see  whether or not its dismissal has finished).
    /// Once the last class has been dismissed, the <see cref="ArenaClassPickHandleSceneTransition"/> is able
    /// to indicated that itself is available for the next stage of transitioning.
    /// </para>
    public class ArenaClassPickHandleSceneTransition : HandleSceneTransition {

        [SerializeField]
        private Animator uiElements;

        [SerializeField]
        private ConfigureArenaClassAnimator[] classAnimators;

        [SerializeField]
        private float selectedClassDismissWaitTime = 1f;
        
        /// <summary>
        /// Transition away from the current screen.
        /// </summary>
        /// <param name="targetSceneType">Type of the transition to the next scene.</param>
        /// <returns>Coroutine enumerator.</returns>
        protected override IEnumerator fadeOut(SceneTransitionType targetSceneType) {
            //start dismissal of the specific class animator
            ConfigureArenaClassAnimator selectedClassAnimator = null;
            // Inactive animators are skipped; unselected ones begin exiting at once while the
            // selected one is held back.
            foreach(ConfigureArenaClassAnimator classAnimator in classAnimators) {
                if(classAnimator.gameObject.activeInHierarchy) {
                    if(!classAnimator.IsSelected) {
                        dismissClassAnimator(classAnimator);
                    } else {
                        selectedClassAnimator = classAnimator;
                    }
                }
            }
            // The selected class is presented only after selectedClassDismissWaitTime seconds, so
            // the others start leaving first; with none selected there is no wait.
            if(selectedClassAnimator != null) {
                yield return new WaitForSeconds(selectedClassDismissWaitTime);
                dismissClassAnimator(selectedClassAnimator, true);
            }
            uiElements.SetTrigger("FadeOut");
            // Polls animator layer 0 each frame until the FadeOutIdle state is reached; a missing
            // state name would wait forever.
            while(!uiElements.GetCurrentAnimatorStateInfo(0).IsName("FadeOutIdle")) {
                yield return null;
            }

            //wait for all dismissal animations of the specific class animators to finish.
            bool classAnimatorsExited = false;
            // Re-checks every active animator each frame and ends only when none is still visible,
            // so dismissal animations finish before the transition proceeds.
            while(!classAnimatorsExited) {
                classAnimatorsExited = true;
                foreach(ConfigureArenaClassAnimator classAnimator in classAnimators) {
                    if(classAnimator.gameObject.activeInHierarchy && classAnimator.Visible) {
                        classAnimatorsExited = false;
                    }
                }
                yield return null;
            }
        }

        /// <summary>
        /// Dismisses the given arena class presentation animator.
        /// </summary>
        /// <param name="classAnimator">Class animator to dismiss.</param>
        private void dismissClassAnimator(ConfigureArenaClassAnimator classAnimator, bool selectedClass = false) {
            // The collider is disabled first so a dismissed class can no longer be clicked
            // mid-animation.
            classAnimator.GetComponent<BoxCollider>().enabled = false;
            if(selectedClass) {
                classAnimator.PresentSelected();
            } else {
                classAnimator.Exit();
            }
        }

        /// <summary>
        /// Transition to the current screen.
        /// </summary>
        /// <returns>Coroutine enumerator.</returns>
        protected override IEnumerator fadeIn() {
            // Completes only once layer 0 reaches FadeInIdle.
            uiElements.SetTrigger("FadeIn");
            while(!uiElements.GetCurrentAnimatorStateInfo(0).IsName("FadeInIdle")) {
                yield return null;
            }
        }
    }
}
