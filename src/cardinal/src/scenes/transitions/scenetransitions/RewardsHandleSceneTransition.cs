using System.Collections;

using solnerex.core.commands;

using UnityEngine;

namespace cardinal.src.scenes.transitions.scenetransitions {
    /// <summary>
    /// A scene transition for Rewards.
    /// Listens to an <see cref="Animator"/> to determine the state of the rewards screen.
    /// <seealso cref="SceneTransitionProvider" />
    /// </summary>
    /// <remarks>
    /// This transition contains two triggers:
    /// "intro" and "cleared".  If you navigate to the Rewards screen from the dungeon
    /// scroll, the cinema camera will pan down and forward to determine the grant background.
    /// If arriving from a fade-to-black transition, fade in from black, and trigger
    /// "skipintro".  When the Rewards screen navigates back to the dungeon, the
    /// outro plays through and the cinema camera pans back up.
    /// </remarks>
    class RewardsHandleSceneTransition : HandleSceneTransition {

        [SerializeField]
        private Animator animator;

        private readonly string IntroTrigger = "intro";
        private readonly string OutroTrigger = "cleared";
        private readonly string SkipIntroTrigger = "skipintro";
        private readonly string IdleState = "Idle";
        private readonly string TargetState = "OutroIdle";

        protected override void awake() {
            // Entering from fade-to-black jumps the camera to black at once so the scene never
            // flashes visible before fadeIn fades from black.
            if(previousSceneType == SceneTransitionType.FadeToBlack) {
                HydraCameraFade.JumpToBlack();
            }
        }

        /// <summary>
        /// Fades in from black if the rewards receiving scrolls were generated
        /// statically from a granted rewards sequence, or fades in using the
        /// scrolls rewards animations if executed from inside a dungeon.
        /// </summary>
        /// <returns></returns>
        protected override IEnumerator fadeIn() {
            // After fading from black the intro is skipped; from a scroll the intro plays and
            // waits for Idle on layer 0; any other source skips the intro with no wait.
            if(previousSceneType == SceneTransitionType.FadeToBlack) {
                yield return CommandUtil.Execute(HydraCameraFade.GetFadeFromBlack());
                animator.SetTrigger(SkipIntroTrigger);
            } else if(previousSceneType == SceneTransitionType.Scroll) {
                animator.SetTrigger(IntroTrigger);
                while(!animator.GetCurrentAnimatorStateInfo(0).IsName(IdleState)) {
                    yield return null;
                }
            } else {
                animator.SetTrigger(SkipIntroTrigger);
            }
        }

        /// <summary>
        /// Fades out through the scrolls groups animations if returning to the dungeon,
        /// or fades to black from the previous rewards screen.
        /// </summary>
        protected override IEnumerator fadeOut(SceneTransitionType targetSceneType) {
            // Leaving to fade-to-black waits on the camera fade; to a scroll it waits for
            // OutroIdle; any other target returns immediately.
            if(targetSceneType == SceneTransitionType.FadeToBlack) {
                yield return CommandUtil.Execute(HydraCameraFade.GetFadeToBlack());
            } else if(targetSceneType == SceneTransitionType.Scroll) {
                animator.SetTrigger(OutroTrigger);
                while(!animator.GetCurrentAnimatorStateInfo(0).IsName(TargetState)) {
                    yield return null;
                }
            }
        }
    }
}
