// Stand-in for the game engine's GraphicRaycaster: finds the UI Graphics a pointer is over; none here.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class GraphicRaycaster : BaseRaycaster
    {
        /// <summary>The camera of its canvas; none for a canvas drawn over the screen.</summary>
        public Camera eventCamera
        {
            get
            {
                Canvas canvas = GetComponent<Canvas>();
                return canvas == null || canvas.renderMode == RenderMode.ScreenSpaceOverlay ? null : canvas.worldCamera;
            }
        }
    }
}
