using UnityEngine;
using System.Collections;
using solnerex.core.commands;

namespace cardinal.src.scenes.transitions {
    public class ScrollHandleSceneTransition : HandleSceneTransition {

        [SerializeField]
        private Animator uiElements = null;
        
        //------------------------------------------------------------
        //													    ##Start()
        //
        //	Called by unity before the first Update.
        //------------------------------------------------------------
        private void Start() {
            // If the previous scene faded to black, the screen starts fully black so fadeIn can
            // fade up from black without a flash of the new scene.
            if (previousSceneType == SceneTransitionType.FadeToBlack) {
                HydraCameraFade.JumpToBlack();
            }
        }

        //------------------------------------------------------------
        //													     ##fadeOut
        //
        //	Called by HandleSceneTransition when we're fading out to 
        //  the new scene.
        //
        //  Notify the animator that whe should start animating away 
        //  the ui elements and then wait for the animation to finish.
        //------------------------------------------------------------
        protected override IEnumerator fadeOut(SceneTransitionType targetSceneType) {
            // The animator must have a "FadeOut" trigger and a "FadeOutIdle" state on layer 0;
            // without that state this loop never ends.
            uiElements.SetTrigger("FadeOut");

            while (!uiElements.GetCurrentAnimatorStateInfo(0).IsName("FadeOutIdle")) {
                yield return null;
            }
        }

        //------------------------------------------------------------
        //													      ##fadeIn
        //
        //	Called by HandleSceneTransition when we're fading in to 
        //  the new scene.
        //
        //  Notify the animator that whe should start animating in 
        //  the ui elements and then wait for the animation to finish.
        //------------------------------------------------------------
        protected override IEnumerator fadeIn() {
            // After these scene types only the ui elements animate in; any other previous type
            // also fades the camera up from black.
            if(previousSceneType == SceneTransitionType.Deckbuilder ||
                previousSceneType == SceneTransitionType.Playmat) {
                uiElements.SetTrigger("FadeIn");
            } else {
                uiElements.SetTrigger("FadeIn");
                // Waits for the camera fade to finish before polling the animator, so the ui
                // animation may already be done by then.
                yield return CommandUtil.Execute(HydraCameraFade.GetFadeFromBlack());
            }

            // Relies on a "FadeInIdle" state on layer 0; if it is never reached this coroutine
            // never completes.
            while (!uiElements.GetCurrentAnimatorStateInfo(0).IsName("FadeInIdle")) {
                yield return null;
            }
        }
    }
}
