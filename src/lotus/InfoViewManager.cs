/*
 * Spawns an InfoView beside a world-space object and places it on a UI canvas. The offset is
 * applied in the object's local space, and both the view's pivot and the offset direction are
 * flipped per axis by which half of the viewport the object is in, so the popup opens toward the
 * screen centre.
 */
using UnityEngine;

namespace lotus
{
    public class InfoViewManager : MonoBehaviour
    {
        public InfoView defaultViewPrefab;
        public RectTransform container;

        public RectTransform canvasRect;
        public Camera cam;

        public float tapDuration = 0.1f;

        public InfoView Show(string viewString, Transform relativeTo, Vector3 offset) {
            InfoView newInfoView = Instantiate<InfoView>(defaultViewPrefab);
            newInfoView.Init(viewString);

            Vector2 screenPoint = cam.WorldToViewportPoint(relativeTo.position);

            Vector2 pivotOffset = Vector2.zero;
            pivotOffset.x = screenPoint.x < .5 ? 0 : 1;
            pivotOffset.y = screenPoint.y < .5 ? 0 : 1;
            offset.x = screenPoint.x < .5 ? offset.x : -offset.x;
            offset.y = screenPoint.y < .5 ? offset.y : -offset.y;

            Matrix4x4 transformMatrix = Matrix4x4.TRS(relativeTo.position, relativeTo.rotation, relativeTo.lossyScale);
            Vector3 bottomLeftOfDiamond = transformMatrix.MultiplyPoint(offset);
            screenPoint = cam.WorldToViewportPoint(bottomLeftOfDiamond);
            // Viewport coordinates run 0 to 1, so scaling by the canvas size gives canvas units;
            // e.g. x 0.25 on a 1920-wide canvas becomes 480.
            screenPoint.x *= canvasRect.sizeDelta.x;
            screenPoint.y *= canvasRect.sizeDelta.y;

            newInfoView.transform.SetParent(container, false);
            RectTransform rt = (RectTransform)newInfoView.transform;
            rt.anchoredPosition = screenPoint;
            rt.pivot = pivotOffset;

            return newInfoView;
        }
    }
}
