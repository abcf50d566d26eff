/*
 * Lets a child object ask the nearest PersistedEffect above it to run SelfDestruct, and logs an
 * error when there is none.
 */
using cardinal.match.persistedEffects;
using UnityEngine;

namespace cardinal.src.match.persistedEffects
{
    public class PersistedEffectSubAnimator : MonoBehaviour
    {
        public void SelfDestruct()
        {
            PersistedEffect effect = GetComponentInParent<PersistedEffect>();
            if (effect == null)
            {
                Debug.LogError("PersistedEffectSubAnimator has no PersistedEffect parent.", this);
            }
            else
            {
                // With RequireReceiver, Unity logs an error if no component on that object handles
                // the message.
                effect.SendMessage("SelfDestruct", SendMessageOptions.RequireReceiver);
            }
        }
    }
}
