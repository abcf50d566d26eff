/*
 * Shows an arrow with an optional text label, set up once from ArrowData and revealed later. Init
 * must run before Play: it stores the label text, creates a hidden arrow instance under the anchor
 * and records the delay. Play then waits out the delay and shows the arrow, showing the label only
 * when it has text.
 */
using System;
using System.Collections;
using solnerex.core.eventTriggers;
using UnityEngine;
using UnityEngine.UI;

public class DoinkerArrow : MonoBehaviour
{
    [SerializeField]
    private Text label = null;
    [SerializeField]
    private GameObject labelRoot = null;
    [SerializeField]
    private Transform arrowAnchor = null;
    [SerializeField]
    private GameObject arrowPrefab = null;

    private bool initialized;
    private GameObject arrowInstance;
    private float delay = 0f;

    private void Awake()
    {
        initialized = false;
        labelRoot.SetActive(false);
    }

    public void Init(ArrowData arrow)
    {
        // Init may run only once per component; a second call throws instead of creating another
        // arrow instance.
        if (initialized)
        {
            throw new InvalidOperationException("Doinker already initialized.");
        }
        initialized = true;
        labelRoot.SetActive(false);

        if (arrow.Label == null || string.IsNullOrEmpty(arrow.Label.DisplayText))
        {
            // A missing or empty label leaves the text empty, which later keeps labelRoot hidden
            // in play.
            label.text = null;
        }
        else
        {
            label.text = arrow.Label.DisplayText;
        }
        
        arrowInstance = GameObjectUtil.Instantiate(arrowPrefab, arrowAnchor);
        arrowInstance.SetActive(false);

        delay = arrow.Delay;
    }

    public void Play()
    {
        StartCoroutine(play());
    }

    private IEnumerator play()
    {
        // A zero or negative delay shows the arrow in the same frame that Play starts the
        // coroutine.
        if (delay > 0f)
        {
            yield return new WaitForSeconds(delay);
        }

        arrowInstance.SetActive(true);
        labelRoot.SetActive(!string.IsNullOrEmpty(label.text));
    }
}
