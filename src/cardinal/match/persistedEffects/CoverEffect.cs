/*
 * Handles the destruction of a persisted effect in two ways. SelfDestruct goes straight to the
 * base destroy. SignalDestroy instead fires the "Off" trigger on a child Animator and calls the
 * base destroy itself only when there is no Animator.
 */
using cardinal.match.persistedEffects;
using hydra.data;
using UnityEngine;

namespace cardinal.match.persistedEffects
{
    public class CoverEffect : PersistedEffect
    {
        private bool destroySignaled;
        private Animator effectAnimator;
        public void SelfDestruct()
        {
            base.SignalDestroy();
        }

        public override void SignalDestroy()
        {
            if (!destroyed && !destroySignaled)
            {
                // Set before the Animator lookup, so repeated calls do nothing while the Off
                // animation runs.
                destroySignaled = true;
                effectAnimator = GetComponentInChildren<Animator>();
                if (effectAnimator == null)
                {
                    base.SignalDestroy();
                    return;
                }
                effectAnimator.SetTrigger("Off");
            }
 
        }
    }
}
