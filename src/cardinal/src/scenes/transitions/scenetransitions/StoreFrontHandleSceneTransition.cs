/*
 * Store front scene transition. On fade out, each unselected tile is dismissed at once. The
 * selected tile, if any, is presented after DismissWaitTime, and then the UI animator gets
 * FadeOut. The coroutine ends only after every assigned tile reports HasExited. Fade in triggers
 * FadeIn and waits for the FadeInIdle state. Leaving is a one-way flag that tiles set on click.
 */
using System.Collections;
using cardinal.src.adventure.classSelect;
using UnityEngine;

namespace cardinal.src.scenes.transitions.scenetransitions
{
    public class StoreFrontHandleSceneTransition : HandleSceneTransition
    {
        [SerializeField]
        private Animator uiElements = null;

        [SerializeField]
        private ConfigureStoreLandingAnimator[] tileAnimators = null;
        
        [SerializeField]
        private float DismissWaitTime = 1f;

        private bool leaving = false;

        protected override IEnumerator fadeOut(SceneTransitionType targetSceneType)
        {
            ConfigureStoreLandingAnimator selectedClass = null;
            foreach (ConfigureStoreLandingAnimator tileAnimator in tileAnimators)
            {
                if (tileAnimator != null)
                {
                    if (!tileAnimator.IsSelected)
                    {
                        dismissTileAnimator(tileAnimator);
                    }
                    else
                    {
                        selectedClass = tileAnimator;
                    }
                }
            }
            // With no selected tile there is no delay, and FadeOut is triggered right after the
            // others are dismissed.
            if (selectedClass != null)
            {
                yield return new WaitForSeconds(DismissWaitTime);
                dismissTileAnimator(selectedClass, true);
            }
            uiElements.SetTrigger("FadeOut");

            bool allAnimationsComplete = false;
            // Null entries are skipped. A tile whose SetHasExited is never called keeps this loop
            // running.
            while (!allAnimationsComplete)
            {
                allAnimationsComplete = true;
                foreach (ConfigureStoreLandingAnimator tileAnimator in tileAnimators)
                {
                    if (tileAnimator != null)
                    {
                        if (!tileAnimator.HasExited)
                        {
                            allAnimationsComplete = false;
                        }
                    }
                }
                // The loop yields even on the pass that finds every tile exited, so fade out ends
                // at least one frame after the FadeOut trigger.
                yield return null;
            }
        }

        private void dismissTileAnimator(ConfigureStoreLandingAnimator classAnimator, bool selectedClass = false)
        {
            // Turning off the BoxCollider stops further clicks on the tile, so every tile animator
            // needs one.
            classAnimator.GetComponent<BoxCollider>().enabled = false;
            if (selectedClass)
            {
                classAnimator.PresentSelected();
            }
            else
            {
                classAnimator.Exit();
            }
        }

        protected override IEnumerator fadeIn()
        {
            uiElements.SetTrigger("FadeIn");
            // The loop polls layer 0 each frame until it reaches FadeInIdle.
            while (!uiElements.GetCurrentAnimatorStateInfo(0).IsName("FadeInIdle"))
            {
                yield return null;
            }
        }

        public bool Leaving => leaving;
        public void SignalLeaving()
        {
            // Nothing here resets it, so it stays true for the life of this component.
            leaving = true;
        }
    }
}
