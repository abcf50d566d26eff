/*
 * Scene transition for the landing screen that plays UI fade animations and switches the play
 * screen animator on and off. Start runs the intro scene change command. fadeIn can first fade the
 * camera in from black, and fadeOut waits until both animations have finished hiding.
 */
using cardinal.src.landing;
using solnerex.core.commands;
using System.Collections;
using UnityEngine;

namespace cardinal.src.scenes.transitions.scenetransitions
{
    class DemoLandingSceneTransition : HandleSceneTransition
    {

        [SerializeField] Animator uiAnimator;
        [SerializeField] LandingSubAnimator playScreenAnimator;

        LandingNavigationAuthority navAuthority;

        /// <summary>
        /// The animator state name on layer 0 that marks the UI fade-out as finished.
        /// </summary>
        string uiFadeOutDone = "FadeOutIdle";

        protected override void awake()
        {
            base.awake();
            navAuthority = gameObject.GetComponentForced<LandingNavigationAuthority>();
        }

        void Start()
        {
            CommandUtil.Execute(new ChangeSceneIntro());
        }

        protected override IEnumerator fadeIn()
        {
            uiAnimator.SetTrigger("FadeIn");
            // Only after a fade-to-black transition does it jump to black, so the fade from black
            // starts fully dark.
            if (previousSceneType == SceneTransitionType.FadeToBlack)
            {
               HydraCameraFade.JumpToBlack();
               yield return CommandUtil.Execute(HydraCameraFade.GetFadeFromBlack());
            }
            playScreenAnimator.Active = true;
        }

        protected override IEnumerator fadeOut(SceneTransitionType targetSceneType)
        {
            uiAnimator.SetTrigger("FadeOut");
            playScreenAnimator.Active = false;
            // Polls each frame until the UI animator reaches the fade-out idle state and the play
            // screen reports Hidden.
            while (!uiAnimator.GetCurrentAnimatorStateInfo(0).IsName(uiFadeOutDone) || !playScreenAnimator.Hidden)
            {
                yield return null;
            }
        }
    }
}
