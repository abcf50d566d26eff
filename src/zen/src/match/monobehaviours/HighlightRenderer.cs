/*
 * Maps serialized keys to highlight objects, hiding each one in Start. Show is a coroutine: it
 * activates the object for a key and waits until a press or button-down is detected. It then fires
 * the object's End trigger and deactivates it after half a second.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using solnerex.core;
using solnerex.core.input;
using EventSystem = UnityEngine.EventSystems.EventSystem;
using solnerex.core.input.compositeModule.inputDetection;


namespace zen.src.match.monobehaviours {

  public class HighlightRenderer : MonoBehaviour {

    [SerializeField]
    public string[] keys = null;

    [SerializeField]
    private GameObject[] highlightObjects = null;

    protected Dictionary<string, GameObject> highlights = new Dictionary<string, GameObject>();
    protected InputManager input;
    protected InputDetector inputDetector;

    private void Start() {
      input = Finder.FindOrThrow<InputManager>();
      this.inputDetector = EventSystem.current.GetComponentOrThrow<InputDetector>();
      // If the two arrays differ in length, the dictionary stays empty and every Show call does
      // nothing. A duplicate key makes Dictionary.Add throw.
      if(keys.Length != highlightObjects.Length) {
        Debug.LogError("Highlight Renderer keys and values are the same length", gameObject);
        return;
      }
      for(int i = 0; i < keys.Length; i++) {
        highlights.Add(keys[i], highlightObjects[i]);
        highlightObjects[i].SetActive(false);
      }
    }

    public virtual IEnumerator Show(string key) {
      // An unknown key ends the coroutine at once.
      if(highlights.ContainsKey(key)) {
        GameObject currentObj = highlights[key];
        currentObj.SetActive(true);
        // Checks both the InputManager press state and the event system's InputDetector each
        // frame, so either kind of input dismisses the highlight.
        while(!input.AnyPressStarted && !inputDetector.GetAnyButtonDown()) { yield return null; }
        Animator anim = highlights[key].GetComponent<Animator>();
        if(anim != null) {
          anim.SetTrigger("End");
        }
        yield return new WaitForSeconds(0.5f);
        currentObj.SetActive(false);
      }
    }

  }
}
