using UnityEngine;
using cardinal.src;
using cardinal;

namespace cardinal.src.ui

{
    /// <summary>
    /// Sets the cameras to black on the first frame, so that no frame of the
    /// scene flickers through during a scene transition.
    /// </summary>

    public class JumpToBlackOnAwake : MonoBehaviour
    {
        private void Awake()
        {
            // Awake runs before the first frame is rendered, so that frame is already black.
            HydraCameraFade.JumpToBlack();
        }
    }
}
