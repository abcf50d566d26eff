/*
 * Runs show and hide UnityEvents once per shown cycle. Hide's coroutine fires onHide and then
 * waits until Event_HideComplete is called. When not shown, the coroutine ends immediately.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

namespace cardinal.src.match.persistedEffects {
  public class SimplePersistedEffectAnimator : MonoBehaviour {
    [NonSerialized]
    private bool shown = false;

    [SerializeField]
    private UnityEvent _onShow = new UnityEvent();
    [SerializeField]
    private UnityEvent _onHide = new UnityEvent();

    [SerializeField]
    private bool showOnAwake = true;

    public bool HideComplete { get; private set; }

    private void Awake() {
      if (showOnAwake) {
        Show();
      }
    }

    public void Show() {
      if (!shown) {
        shown = true;
        _onShow.Invoke();
      }
    }
    public Coroutine Hide() {
      return StartCoroutine(hide());
    }

    public void Event_HideComplete() {
      HideComplete = true;
    }

    IEnumerator hide() {
      if (shown) {
        shown = false;
        HideComplete = false;

        _onHide.Invoke();

        while (!HideComplete) {
          yield return null;
        }
      }
    }
  }
}
