/*
 * Gives a viewport a camera made by the subclass when play starts, and destroys that camera with
 * the viewport. Replacing the camera destroys the previous one and points the new one back at this
 * viewport.
 */
using UnityEngine;

public abstract class AutoCamViewport<T> : Viewport where T : ViewportCamera {

    private T _cam;
    protected abstract T createCam();

    protected override void Awake() {
        base.Awake();
        // Only runs in play mode and only when no camera is set yet, so editing the scene creates
        // no camera.
        if (Camera == null && Application.isPlaying) {

            Camera = createCam();

            // Falls back to the UnitQuad mesh resource when Mesh.Exists() is false.
            if (! Mesh.Exists()) {
                Mesh = Resources.Load("Mesh/UnitQuad") as Mesh;
            }

        }
    }


    protected override void OnDestroy() {
        destroyCam(Camera);
        
        base.OnDestroy();
    }


    protected void destroyCam(T cam) {
        if (cam != null) {
            Destroy(cam.gameObject);
        }
    }

    public T Camera {
        get {
            return _cam;
        }
        protected set {
            if (_cam != value) {

                destroyCam(_cam);
                _cam = value;
                _cam.Viewport = this;

            }
        }
    }

}
