/*
 * Applies the enableColliders flag to every Collider on this object and its children, but only on
 * frames where the flag differs from the last applied value.
 */
using UnityEngine;
using UnityEngine.Events;
using solnerex.core.animation;

namespace zen.src.match.monobehaviours.renderers {
  public class ChildColliderDisabler : MonoBehaviour {

    [SerializeField]
    private bool enableColliders = true;

    private bool lastEnabled = true;

    private void Update (){
      // lastEnabled starts true, so while the flag stays true no collider is touched until it is
      // first switched off.
      if(this.enableColliders != this.lastEnabled){
        var colliders = this.GetComponentsInChildren<Collider>();
        foreach(var collider in colliders){
          collider.enabled = this.enableColliders;
        }
        this.lastEnabled = this.enableColliders;
      }
    }
  }
}
