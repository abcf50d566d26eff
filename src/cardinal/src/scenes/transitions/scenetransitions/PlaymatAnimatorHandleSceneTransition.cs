/*
 * Plays the fade-in trigger and waits until fadeInComplete is set. When the current match's GameID
 * equals the reconnect model's GameID, the reconnect trigger is used instead of the normal one.
 */
using solnerex.core.data.providers;
using solnerex.core.match;
using hydra.enums;
using System.Collections;
using UnityEngine;

namespace cardinal.src.scenes.transitions.scenetransitions
{
    class PlaymatAnimatorHandleSceneTransition : AnimatorHandleSceneTransition
    {
        private bool isReconnect = false;

        [SerializeField]
        private string reconnectFadeInTrigger = string.Empty;

        protected override void awake()
        {
            var reconnectModel = DataProvider.Get<ReconnectModel>();
            var hydraMatchData = DataProvider.Get<HydraMatchData>();
            // Computed once in awake, so fadeIn relies on both models being available at that
            // point.
            isReconnect = reconnectModel.GameID == hydraMatchData.GameID;
        }

        protected override IEnumerator fadeIn()
        {
            var trigger = isReconnect ? reconnectFadeInTrigger : fadeInTrigger;
            // An empty trigger skips the wait entirely, and the coroutine ends at once.
            if (!string.IsNullOrEmpty(trigger))
            {
                animator.SetTrigger(trigger);
                int loops = 0;

                while (!fadeInComplete)
                {
                    loops++;
                    // After 1000 frames, a warning is logged on every further frame until the fade
                    // completes.
                    if (loops > 1000 && this.gameObject != null)
                    {
                        Debug.LogWarning("AnimatorHandleSceneTransition on " + gameObject.name + " waiting on Intro", gameObject);
                    }

                    yield return null;
                }
            }
        }

    }
}
