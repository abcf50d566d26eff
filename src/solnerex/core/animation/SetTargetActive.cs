/*
 * Exposes SetActive and SetInactive so other components or events can switch a serialized target
 * object on or off. Each logs a warning and does nothing when no target is set.
 */
using UnityEngine;

namespace solnerex.core.animation
{
    internal class SetTargetActive : MonoBehaviour
    {
        [SerializeField]
        private GameObject target;
        
        public void SetActive()
        {
            if (target == null)
            {
                Debug.LogWarningFormat("SetTargetActive.SetActive() called while target == null");
                return;
            }
            // SetActive is called only when the state would actually change.
            if (!target.activeSelf)
            {
                target.SetActive(true);
            }
        }

        public void SetInactive()
        {
            if (target == null)
            {
                Debug.LogWarningFormat("SetTargetActive.SetInactive() called while target == null");
                return;
            }
            if (target.activeSelf)
            {
                target.SetActive(false);
            }
        }
    }
}
