using System.Collections;

using UnityEngine;

namespace cardinal.src.scenes.transitions.scenetransitions {

    /// <summary>
    /// A scene transition played by an Animator: entering sets the fade-in trigger and leaving
    /// sets the fade-out trigger, each waiting until the animation calls SetFadeInComplete or
    /// SetFadeOutComplete. An empty trigger plays nothing and does not wait.
    /// </summary>
    class AnimatorHandleSceneTransition : HandleSceneTransition {

        [SerializeField]
        protected Animator animator;

        [SerializeField]
        protected string fadeInTrigger = "Intro";

        [SerializeField]
        protected string fadeOutTrigger = "Outro";

        protected override IEnumerator fadeIn() {
            if (!string.IsNullOrEmpty(fadeInTrigger)) {
                animator.SetTrigger(fadeInTrigger);
                while (!fadeInComplete) {
                    yield return null;
                }
            }
        }

        protected override IEnumerator fadeOut(SceneTransitionType targetSceneType) {
            if (!string.IsNullOrEmpty(fadeOutTrigger)) {
                animator.SetTrigger(fadeOutTrigger);
                while (!fadeOutComplete) {
                    yield return null;
                }
            }
        }

        public void SetFadeInComplete() {
            fadeInComplete = true;
        }

        public void SetFadeOutComplete() {
            fadeOutComplete = true;
        }
    }
}
