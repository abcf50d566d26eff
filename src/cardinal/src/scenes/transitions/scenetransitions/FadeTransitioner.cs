/*
 * Runs scene fades through an Animator by triggering FadeIn or FadeOut, then polling each frame
 * until the matching Event_Signal method sets its completion flag.
 */
using System.Collections;

using UnityEngine;

namespace cardinal.src.scenes.transitions.scenetransitions {
    public class FadeTransitioner : HandleSceneTransition {
        private Animator animator;

        /// <summary>
        /// Both fade directions run on layer 1.
        /// </summary>
        public override int FadeInLayer {
            get { return 1; }
        }
        public override int FadeOutLayer {
            get { return 1; }
        }

        protected override void awake() {
            base.awake();
            GameObjectUtil.GetComponentOrThrow(this, out animator);
        }

        public void Event_SignalFadeInComplete() {
            fadeInComplete = true;
         }

        public void Event_SignalFadeOutComplete() {
            fadeOutComplete = true;
        }

        protected override IEnumerator fadeIn() {
            animator.SetTrigger("FadeIn");
            while(!fadeInComplete) {
                yield return null;
            }
        }

        protected override IEnumerator fadeOut(SceneTransitionType type) {
            // The transition type's integer value is set before the trigger fires, so the animator
            // can pick its fade-out by type.
            animator.SetInteger("FadeOutType", (int)type);
            animator.SetTrigger("FadeOut");
            while(!fadeOutComplete) {
                yield return null;
            }
        }
    }
}
