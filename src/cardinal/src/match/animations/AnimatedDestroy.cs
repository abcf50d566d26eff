/*
 * Destroys its own GameObject whenever SelfDestruct is invoked.
 */
using UnityEngine;

namespace cardinal.src.match.animations
{
    public class AnimatedDestroy : MonoBehaviour
    {
        public void SelfDestruct()
        {
            Destroy(gameObject);
        }
    }
}
