using System.Collections;
using UnityEngine;

/// <summary>
/// Shakes the camera it sits on, harder for a bigger amount (the damage dealt), fading out over
/// the duration and ending at the rotation it started from.
/// </summary>
public class CameraShake : MonoBehaviour
{
    [SerializeField] private float duration = 0.3f;
    [SerializeField] private float magnitudePerAmount = 0.05f;
    [SerializeField] private float maxMagnitude = 0.5f;

    private Coroutine shaking;
    private Vector3 restRotation;

    /// <summary>
    /// A new shake replaces a running one and keeps its rest rotation.
    /// </summary>
    public void Shake(int amount)
    {
        if (shaking != null)
        {
            StopCoroutine(shaking);
        }
        else
        {
            restRotation = transform.localRotation.eulerAngles;
        }
        shaking = StartCoroutine(shake(Mathf.Min(amount * magnitudePerAmount, maxMagnitude)));
    }

    IEnumerator shake(float magnitude)
    {
        var endTime = Time.time + duration;
        while (Time.time < endTime)
        {
            var current = magnitude * (endTime - Time.time) / duration;
            transform.localRotation = Quaternion.Euler(restRotation.x + Random.Range(-current, current), restRotation.y + Random.Range(-current, current), restRotation.z);
            yield return null;
        }
        transform.localRotation = Quaternion.Euler(restRotation);
        shaking = null;
    }
}
