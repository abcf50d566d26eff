/*
 * Lets mouse hit testing go through a required Camera component. One query gathers every hit along
 * the ray through a screen point with RayUtil's ignore-override handling, and another returns the
 * nearest physics hit within the clip range, or null. The explicit interface members hand out the
 * camera, its transform and game object, and a virtual parent that falls back to the transform's
 * parent.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Camera))]
public abstract class MousethroughCamera : MonoBehaviour, IMousethroughCamera, IGameObject {

    protected abstract Transform virtualParent {
        get;
    }

    public RaycastHit[] GetMousethroughHits(Vector3 screenPosition) {
        var all = new List<RaycastHit>();
        RayUtil.RaycastAllSortedIgnoreOverride(GetComponent<Camera>(), screenPosition, all);
        return all.ToArray();
    }

    public RaycastHit? GetBestHit(Vector3 screenPosition) {
        Camera cam = GetComponent<Camera>();
        RaycastHit hit;
        // The ray length is farClipPlane minus nearClipPlane, so hits farther along the ray than
        // that give null.
        if (Physics.Raycast(cam.ScreenPointToRay(screenPosition), out hit, cam.farClipPlane - cam.nearClipPlane)) {
            return hit;
        }
        return null;
    }

    Transform IMousethroughCamera.VirtualParent {
        get {
            // A null override from the subclass means the transform's own parent is used.
            return virtualParent ?? transform.parent;
        }
    }

    Camera IMousethroughCamera.Camera {
        get {
            return GetComponent<Camera>();
        }
    }

    

    GameObject IGameObject.gameObject {
        get {
            return gameObject;
        }
    }

    Transform IGameObject.transform {
        get {
            return transform;
        }
    }
}
