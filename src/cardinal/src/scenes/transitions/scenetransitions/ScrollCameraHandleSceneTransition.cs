/*
 * A deprecated fade handler. At Start it logs a warning and, if the previous scene faded to black,
 * snaps the camera to black. On fade-in it fades back from black unless the previous transition
 * was Scroll or Playmat.
 */
using System;
using System.Collections;
using solnerex.core.commands;
using solnerex.core.settings.config.definitions;

namespace cardinal.src.scenes.transitions.scenetransitions
{
    [Obsolete("This component is deprecated. Use FadeFromBlackIfNeeded instead.")]
    internal class ScrollCameraHandleSceneTransition : HandleSceneTransition
    {
        private void Start()
        {
            UnityEngine.Debug.LogWarning("ScrollCameraHandleSceneTransition is deprecated. Use FadeFromBlackIfNeeded instead.", this);

            if (previousSceneType == SceneTransitionType.FadeToBlack)
            {
                HydraCameraFade.JumpToBlack();
            }
        }

        protected override IEnumerator fadeIn()
        {
            // Only Scroll and Playmat arrivals skip the fade; every other type, including
            // FadeToBlack, gets the fade from black.
            if (previousSceneType != SceneTransitionType.Scroll &&
                previousSceneType != SceneTransitionType.Playmat)
            {
                yield return CommandUtil.Execute(HydraCameraFade.GetFadeFromBlack());
            }
        }

        public override int FadeInLayer { get { return 1; } }
        public override int FadeOutLayer { get { return 1; } }
    }
}
