/*
 * Shakes this object's rotation for a fixed time while a sound plays, with the shake strength
 * growing linearly from initialMagnitude to finalMagnitude. PerformShake starts the shake
 * coroutine. Ticking testNow in the inspector triggers one shake from Update. Each frame the
 * coroutine offsets the x and y Euler angles from the rotation captured at the start. When the
 * time runs out, it restores that rotation exactly.
 */
using System.Collections;
using UnityEngine;

public class CameraShakeDeath : MonoBehaviour
{
    /// <summary>
    /// Update clears this before calling PerformShake, so one tick gives exactly one shake.
    /// </summary>
    [SerializeField] private bool testNow = false;

    [SerializeField] private float duration = 2.3f;
    [SerializeField] private float initialMagnitude = 0.02f;
    [SerializeField] private float finalMagnitude = 0.08f;
    /// <summary>
    /// Widens each frame's magnitude into a random band around the current magnitude. With the
    /// defaults at the start, that band is -0.01 to 0.05.
    /// </summary>
    [SerializeField] private float randomVariant = 0.03f;

    [SerializeField] private string sound = "Death-prerumble";

    void Update()
    {
        if (testNow)
        {
            testNow = false;
            PerformShake();
        }
    }

    public void PerformShake()
    {
        StartCoroutine(performShake());
    }

    IEnumerator performShake()
    {
        var startTime = Time.time;
        {
            var endTime = Time.time + duration;
            AudioController.Play(sound);
            {
                // Captured once, so every frame's offset is measured from the same base and the
                // end of the loop can restore it.
                var initialRotation = transform.rotation.eulerAngles;
                while (Time.time <= endTime)
                {
                    var playedFor = Time.time - startTime;
                    {
                        // With duration 2.3 and 1.15 seconds played, this is 0.5, so the default
                        // magnitude is Lerp(0.02, 0.08, 0.5) = 0.05.
                        var lerpPercent = playedFor/duration;
                        {
                            var currentMagnitude = Mathf.Lerp(initialMagnitude, finalMagnitude, lerpPercent);
                            {
                                var tiltX = Random.Range(-1f, 1f);
                                {
                                    var tiltY = Random.Range(-1f, 1f);
                                    {
                                        // Shake the viewport rotation in a (-randomizedMagnitude, randomizedMagnitude) range
                                        var xAdjust = Random.Range(currentMagnitude - randomVariant, currentMagnitude + randomVariant)*tiltX;
                                        {
                                            // Each tilt in [-1, 1] scales the randomized
                                            // magnitude, which lets the offset swing to either
                                            // side of the base angle.
                                            var yAdjust = Random.Range(currentMagnitude - randomVariant, currentMagnitude + randomVariant) * tiltY;
                                            var x = initialRotation.x + xAdjust;
                                            var y = initialRotation.y + yAdjust;
                                            transform.rotation = Quaternion.Euler(new Vector3(x, y, initialRotation.z));
                                            // Waits one frame before drawing the next offset.
                                            yield return null;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                transform.rotation = Quaternion.Euler(initialRotation);
            }
        }
    }
}
