using System;
using System.Collections;


using UnityEngine;

namespace cardinal.src.scenes.transitions.scenetransitions {

    /// <summary>
    /// A deckbuilder scene transition based on an Animator Component.
    /// </summary>
    /// <para>
    /// This class sets an "Intro" trigger when the scene is entered
    /// through a scroll transition, and an "Outro" trigger when the
    /// scene is left through a scroll transition.
    /// </para>
    class DeckbuilderPortalHandleSceneTransition : HandleSceneTransition {

        [SerializeField, Range(0, 10)]
        private int layer = 1;

        protected Animator animator;

        private readonly String fadeInTrigger = "Intro";
        private readonly String fadeOutTrigger = "Outro";
        private readonly String hideScroll = "Hidden";


        /// <summary>
        /// Initializes the animator.  If the previous scene was not
        /// left through a scroll transition, hides the Deckbuilder Scroll.
        /// </summary>
        protected override void awake() {

            // Throws if no Animator is present, so later animator calls can assume one.
            GameObjectUtil.GetComponentOrThrow(gameObject, out animator);
            
            // Arriving by any transition other than Scroll hides the scroll instead of playing the
            // intro.
            if (previousSceneType != SceneTransitionType.Scroll) {
                animator.SetTrigger(hideScroll);
            }
        }

        /// <summary>
        /// Invoke scene-entering animations.  The intro only plays if the
        /// previous scene was left through a scroll transition.
        /// </summary>
        /// <returns>An enumerator to be used by a Coroutine.</returns>
        protected override IEnumerator fadeIn() {
            // The guard tests the outro trigger name, not the intro one; an inactive animator
            // skips the wait entirely.
            if(!string.IsNullOrEmpty(fadeOutTrigger) && animator.gameObject.activeInHierarchy) {
                if (previousSceneType == SceneTransitionType.Scroll) {
                
                    animator.SetTrigger(fadeInTrigger);

                int loops = 0;

                    // yeeterate, wait a moment
                    while(!fadeInComplete) {
                        loops++;
                        // After 1000 frames a warning is logged every further frame, but the wait
                        // continues; only SetFadeInComplete ends it.
                        if(loops > 1000) {
                            Debug.LogWarning("AnimatorHandleSceneTransition on " + gameObject.name +
                                             " waiting on Intro",
                                             gameObject);
                        }
                        yield return null;
                    }
                }
            }
        }

        /// <summary>
        /// Invoke scene-exiting animations.  The outro only plays if the
        /// next scene is entered through a scroll transition.
        /// </summary>
        /// <returns>An enumerator to be used by a Coroutine.</returns>
        protected override IEnumerator fadeOut(SceneTransitionType targetSceneType) {
            if(!string.IsNullOrEmpty(fadeOutTrigger) && animator.gameObject.activeInHierarchy) {
                // The outro plays, and the method waits for it, only when the next scene is
                // entered through a scroll.
                if (targetSceneType == SceneTransitionType.Scroll) {
                    animator.SetTrigger(fadeOutTrigger);

                    int loops = 0;
                    while(!fadeOutComplete) {
                        loops++;
                        // Same 1000-frame warning as the intro; SetFadeOutComplete must be called,
                        // typically from an animation event.
                        if(loops > 1000) {
                            Debug.LogWarning("AnimatorHandleSceneTransition on " + gameObject.name +
                                             " waiting on Outro",
                                             gameObject);
                        }
                        yield return null;
                    }
                }
            }
        }

        public void SetFadeInComplete() {
            fadeInComplete = true;
        }

        public void SetFadeOutComplete() {
            fadeOutComplete = true;
        }

        /// <summary>
        /// Both fade directions run on the serialized layer, limited to 0 to 10 by the inspector
        /// range.
        /// </summary>
        public override int FadeInLayer {
            get { return layer; }
        }

        public override int FadeOutLayer {
            get { return layer; }
        }
    }
}
