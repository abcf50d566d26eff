/*
 * Keeps nine camera rays, one for each TextAnchor position on the viewport edges and centre. These
 * let HUD items be placed at a chosen depth in front of the camera. The rays are rebuilt and the
 * model marked dirty only when the camera's near clip plane, rect or transform changes. Reading
 * Version runs that check first, so a camera move shows up as a version change to anyone polling
 * it.
 */
using System;
using UnityEngine;

public class HUDModel : VersionedModel
{
    private readonly Camera camera;
    private Ray lowerCenter;
    private Ray lowerLeft;
    private Ray lowerRight;
    private Ray middleCenter;
    private Ray middleLeft;
    private Ray middleRight;
    private Ray upperCenter;
    private Ray upperLeft;
    private Ray upperRight;
    private GlobalTransform? camTransform;
    private Rect? camRect;
    /// <summary>
    /// NaN never compares equal, so the first updateCamera always rebuilds the rays.
    /// </summary>
    private float nearClipPlane = float.NaN;

    public HUDModel(Camera camera)
    {
        this.camera = camera;
        updateCamera();
    }

    private void updateCamera()
    {
        if (nearClipPlane != camera.nearClipPlane || !camRect.HasValue || !camTransform.HasValue ||
            camRect.Value != camera.rect || !camTransform.Value.Equals(camera.transform))
        {
            camTransform = new GlobalTransform(camera.transform);
            camRect = camera.rect;
            nearClipPlane = camera.nearClipPlane;
            updateRays();
        }
    }

    private void updateRays()
    {
        lowerCenter = camera.ViewportPointToRay(lc);
        lowerLeft = camera.ViewportPointToRay(ll);
        lowerRight = camera.ViewportPointToRay(lr);
        middleCenter = camera.ViewportPointToRay(mc);
        middleLeft = camera.ViewportPointToRay(ml);
        middleRight = camera.ViewportPointToRay(mr);
        upperCenter = camera.ViewportPointToRay(uc);
        upperLeft = camera.ViewportPointToRay(ul);
        upperRight = camera.ViewportPointToRay(ur);

        // Bumps the version only when the rays were actually recomputed.
        markDirty();
    }

    public override ulong Version
    {
        get
        {
            updateCamera();
            return base.Version;
        }
    }

    /// <summary>
    /// Viewport coordinates run 0..1 from bottom-left, so lc is bottom-centre and ur is top-right.
    /// </summary>
    private static Vector2 lc = new Vector2(.5f, 0);
    private static Vector2 ll = new Vector2(0, 0);
    private static Vector2 lr = new Vector2(1, 0);
    private static Vector2 mc = new Vector2(.5f, .5f);
    private static Vector2 ml = new Vector2(0, .5f);
    private static Vector2 mr = new Vector2(1, .5f);
    private static Vector2 uc = new Vector2(.5f, 1);
    private static Vector2 ul = new Vector2(0, 1);
    private static Vector2 ur = new Vector2(1, 1);

    public Vector3 GetPosition(TextAnchor anchor, float localZ)
    {
        Vector3 globalPosition = Vector3.zero;

        updateCamera();

        // Adds the near clip distance along the camera's forward axis to the world offset of
        // localZ along that axis, then takes the length. With unit scale, near 0.3 and localZ 2,
        // normalZ is 2.3. The distance is measured along the anchor's ray, not straight ahead.
        float normalZ = (camera.transform.TransformDirection(Vector3.forward) * camera.nearClipPlane +
                         camera.transform.TransformPoint(Vector3.forward * localZ) - camera.transform.position).magnitude;

        globalPosition = getRay(anchor).GetPoint(normalZ);

        return globalPosition;
    }

    public Ray getRay(TextAnchor anchor)
    {
        switch (anchor)
        {
            case TextAnchor.LowerCenter:
                return lowerCenter;
            case TextAnchor.LowerLeft:
                return lowerLeft;
            case TextAnchor.LowerRight:
                return lowerRight;
            case TextAnchor.MiddleCenter:
                return middleCenter;
            case TextAnchor.MiddleLeft:
                return middleLeft;
            case TextAnchor.MiddleRight:
                return middleRight;
            case TextAnchor.UpperCenter:
                return upperCenter;
            case TextAnchor.UpperLeft:
                return upperLeft;
            case TextAnchor.UpperRight:
                return upperRight;
            default:
                // Reached only for a value outside the nine named anchors.
                throw new InvalidOperationException();
        }
    }
}
