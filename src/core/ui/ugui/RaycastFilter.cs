/*
 * Accepts a UI raycast on this element only when the physics ray from the event camera through the
 * screen point hits this object's own Collider, so the clickable area follows the collider's shape
 * instead of the rectangle.
 */
using solnerex.core.ui;
using UnityEngine;

namespace core.ui.ugui
{
    [RequireComponent(typeof(RectTransform))]
    [RequireComponent(typeof(Collider))]
    public class RaycastFilter : MonoBehaviour, ICanvasRaycastFilter
    {
        private Collider customCollider;

        public void Awake()
        {
            customCollider = this.GetComponent<Collider>();
        }

        public bool IsRaycastLocationValid(Vector2 screenPosition, Camera raycastEventCamera)
        {
            RaycastHit hit;
            Ray ray = raycastEventCamera.ScreenPointToRay(screenPosition);

            bool hitObject = false;

            // Only the nearest physics hit counts, so another collider in front rejects the point.
            if (Physics.Raycast(ray, out hit))
            {
                hitObject = hit.collider == this.customCollider;
            }


            return hitObject;
        }
    }
}
