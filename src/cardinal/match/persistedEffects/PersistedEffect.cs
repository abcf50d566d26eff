#region

using UnityEngine;

#endregion

namespace cardinal.match.persistedEffects
{
    public class PersistedEffect : MonoBehaviour
    {
        /// <summary>
        /// Destroys the whole GameObject, not just this component.
        /// </summary>
        public void SelfDestruct()
        {
            Destroy(gameObject);
        }

        /// <summary>
        /// Called when the effect is about to be removed; by default it destroys itself at once.
        /// </summary>
        public virtual void SignalDestroy()
        {
            SelfDestruct();
        }

        /// <summary>
        /// Set once the effect has been destroyed.
        /// </summary>
        protected bool destroyed { get; private set; }

        private void OnDestroy()
        {
            destroyed = true;
        }
    }
}
