/*
 * Supplies the perspective camera for an auto-created viewport, passing the inspector's field of
 * view and clip planes to ViewportManager.CreateCamera.
 */
using UnityEngine;

public class AutoCamPerspectiveViewport : AutoCamViewport<PerspectiveViewportCamera> {

    public float FieldOfView = 60;

	public float NearClipPlane = 0.3f;

    public float FarClipPlane = 100;

    protected override PerspectiveViewportCamera createCam() {
        // The arguments go in field of view, far plane, near plane order.
        return ViewportManager.CreateCamera<PerspectiveViewportCamera>(FieldOfView, FarClipPlane, NearClipPlane);
    }

    
}
