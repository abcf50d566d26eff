/*
 * Slides the object vertically. updateActive cancels any running move and starts one that lerps
 * localPosition.y from where it is to 319 when keyboardActive is set, or to 0 otherwise, over 0.3
 * seconds.
 */
using System.Collections;
using solnerex.core.coroutine;
using UnityEngine;

public class RelocateOnKeyboardOpen : MonoBehaviour
{
    void Awake()
    {
        keyboardActive = false;
    }

    void updateActive()
    {
        if(moveRoutine != null)
            moveRoutine.Stop();
        moveRoutine = new SOLNEREXCoroutine(this, move());
    }

    private bool keyboardActive;
    private SOLNEREXCoroutine moveRoutine;

    IEnumerator move()
    {
        //Smoothing
        float startTime = Time.time;
        float duration = .3f;
        float t;
        float to = keyboardActive ? 319 : 0;
        float from = transform.localPosition.y;
        float value;

        while (Time.time < startTime + duration)
        {
            t = (Time.time - startTime)/duration;
            value = Mathf.Lerp(from, to, t);
            transform.localPosition = new Vector3(0, value, -100);
            yield return null;
        }
        // The loop exits before t reaches 1, so the exact target is set here.
        transform.localPosition = new Vector3(0, to, -100);
    }
}
