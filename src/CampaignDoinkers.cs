/*
 * Pins a marker object over a target seen by the map camera. Each frame, it projects the target's
 * world position to screen space with the map camera, then back into world space through a second
 * camera at a fixed depth, for as long as the marker stays active.
 */
using System.Collections;
using UnityEngine;

public class CampaignDoinkers : MonoBehaviour 
{
    [SerializeField]
    private GameObject doinker = null;
    [SerializeField]
    private Camera mapCamera = null;
    [SerializeField]
    private Camera doinkCamera = null;
    [SerializeField]
    private float doinkerDepth = 1f;

    private void Awake()
    {
        HideDoinker();
    }

    public void ShowDoinker(Transform doinked)
    {
        doinker.SetActive(true);
        // The coroutine keeps looping only while the marker is active in the hierarchy, so
        // HideDoinker also stops the tracking on its next frame.
        StartCoroutine(repositionDoinker(doinker, doinked));
    }

    public void HideDoinker()
    {
        doinker.SetActive(false);
    }

    private IEnumerator repositionDoinker(GameObject doinker, Transform doinked)
    {
        while (doinker.activeInHierarchy)
        {
            var screenPos = mapCamera.WorldToScreenPoint(doinked.position);
            // ScreenToWorldPoint reads z as the distance from the camera, so the marker always
            // sits doinkerDepth units in front of doinkCamera, whatever the target's own depth.
            screenPos.z = doinkerDepth;
            var pos = doinkCamera.ScreenToWorldPoint(screenPos);
            doinker.transform.position = pos;
            yield return null;
        }
    }
}
