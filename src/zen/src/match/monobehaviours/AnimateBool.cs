/*
 * Sets, clears or flips a named bool parameter on the Animator of the same GameObject.
 * RequireComponent ensures that Animator exists.
 */
using UnityEngine;

namespace zen.src.match.monobehaviours{
  [RequireComponent(typeof(Animator))]
  public class AnimateBool : MonoBehaviour{

    public void SetOn (string name){

      this.GetComponent<Animator>().SetBool(name, true);
    }

    public void SetOff (string name){

      this.GetComponent<Animator>().SetBool(name, false);
    }

    public void Toggle (string name){

      var animator = this.GetComponent<Animator>();

      var currentValue = animator.GetBool(name);
      animator.SetBool(name, !currentValue);
    }
  }
}
