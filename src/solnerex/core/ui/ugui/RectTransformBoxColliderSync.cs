/*
 * Keeps a BoxCollider matching a RectTransform's local rectangle, in edit mode as well as play
 * mode. Awake caches both components and sizes the collider once, and each later dimension change
 * resizes it again.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace solnerex.core.ui.ugui
{

    [ExecuteInEditMode]
    [RequireComponent(typeof(RectTransform))]
    [RequireComponent(typeof(BoxCollider))]
    public class RectTransformBoxColliderSync : UIBehaviour
    {
        private RectTransform rt;
        private BoxCollider bc;

        private bool initialized;

        /// <summary>
        /// Reused buffer for GetLocalCorners, which fills exactly four entries.
        /// </summary>
        private readonly Vector3[] corners = new Vector3[4];

        protected override void Awake()
        {
            base.Awake();

            initialize();
        }

        private void initialize()
        {
            if( !initialized )
            {
                rt = gameObject.GetComponentOrThrow<RectTransform>();
                bc = gameObject.GetComponentOrThrow<BoxCollider>();

                initialized = true;

                resize();
            }
        }

        protected override void OnRectTransformDimensionsChange()
        {
            base.OnRectTransformDimensionsChange();

            resize();
        }

        private void resize()
        {
            // Dimension callbacks that arrive before initialize has cached the components are
            // ignored.
            if( initialized )
            {
                RectTransformUtility.CalculateRelativeRectTransformBounds(rt);
                rt.GetLocalCorners(corners);

                // Takes the bounding box of the four local corners. For example, a 100 by 50 rect
                // with pivot (0,0) gives x 0..100 and y 0..50, so the size is (100,50,0) and the
                // center is (50,25,0).
                float minX = Mathf.Min(corners[0].x, corners[1].x, corners[2].x, corners[3].x);
                float minY = Mathf.Min(corners[0].y, corners[1].y, corners[2].y, corners[3].y);

                float maxX = Mathf.Max(corners[0].x, corners[1].x, corners[2].x, corners[3].x);
                float maxY = Mathf.Max(corners[0].y, corners[1].y, corners[2].y, corners[3].y);

                bc.size = new Vector2((maxX - minX), (maxY - minY));
                bc.center = new Vector3((maxX + minX) * 0.5f, (maxY + minY) * 0.5f);
            }
        }
    }

}
