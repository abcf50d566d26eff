/*
 * Handles a scene transition with camera fades only: leaving fades to black and entering fades
 * back, each yielding on the fade command so the transition waits for the fade to finish.
 */
using solnerex.core.commands;
using System.Collections;
using UnityEngine;

namespace cardinal.src.scenes.transitions
{
    [System.Obsolete("This component has been deprecated. Use FadeFromBlackIfNeeded instead.")]
    public class CardHandleSceneTransition : HandleSceneTransition
    {
        /// <summary>
        /// Starts black so that fadeIn can fade from black.
        /// </summary>
        private void Start()
        {
			HydraCameraFade.JumpToBlack();
        }

        protected override IEnumerator fadeOut(SceneTransitionType targetSceneType)
        {
            yield return CommandUtil.Execute(HydraCameraFade.GetFadeToBlack());
        }

        protected override IEnumerator fadeIn()
        {
            yield return CommandUtil.Execute(HydraCameraFade.GetFadeFromBlack());
        }
    }
}
