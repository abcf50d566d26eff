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
    }
}
