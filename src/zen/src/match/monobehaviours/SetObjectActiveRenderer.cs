/*
 * In Awake, registers this GameObject under its serialized key with a SetObjectActiveController,
 * if Finder locates one.
 */
using UnityEngine;
using solnerex.core;

namespace zen.src.match.monobehaviours {
  public class SetObjectActiveRenderer : MonoBehaviour {
    [SerializeField]
    private string key;

    void Awake() {
      SetObjectActiveController control;
      if(Finder.TryFind<SetObjectActiveController>(out control)) {
        control.Register(key, gameObject);
      }
    }
  }
}
